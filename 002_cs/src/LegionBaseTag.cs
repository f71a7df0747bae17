/*
 * Base for the legion window's tab buttons. Subclasses override OnClic to show their page, and
 * SetButtonShow raises or lowers the tab's four sprites according to state.
 */
using UnityEngine;

/// <summary>
/// 军团窗口9个拥有转换角色作用的button的基类
/// 实现状态切换和显示优先次序功能
/// </summary>
public class LegionBaseTag : MonoBehaviour
{
	public ButtonStat state;
	public UISprite BgSprite;
	public UISprite ForwardSprite;
	public UISprite BgBar;
	public UISprite Forward;
	public GameObject BorderIcon;
	public UILabel TagName;
	public int ButtonIndex;
	public enum ButtonStat : int
	{
		OutClick = 0,
		OnClick = 1,
	}
	
	/// <summary>
	/// 设置按钮显示效果
	/// 提供选中按钮和未选中按钮的物体显示次序设置
	/// </summary>
	public void SetButtonShow()
	{
			// Selected tabs use depths 1000 to 1021 and unselected tabs 400 to 460. A selected
			// tab's sprites therefore draw over every unselected one while keeping the same order
			// among themselves. BorderIcon needs a UISprite component.
			if(state == ButtonStat.OnClick)
			{
				this.ForwardSprite.GetComponent<UISprite>().depth = 1000;
				this.BgBar.GetComponent<UISprite>().depth = 1010;
				this.BorderIcon.GetComponent<UISprite>().depth = 1020;
				this.Forward.GetComponent<UISprite>().depth = 1021;
			}
			else
			{
				this.ForwardSprite.GetComponent<UISprite>().depth = 400;
				this.BgBar.GetComponent<UISprite>().depth = 430;
				this.BorderIcon.GetComponent<UISprite>().depth = 450;
				this.Forward.GetComponent<UISprite>().depth = 460;
			}
	}

    /// <summary>
    /// 被点击后实现的函数
    /// 
    /// 在LegionBaseTag.cs的子类中。
    /// </summary>
    public virtual void OnClic()
    {

    }
}
