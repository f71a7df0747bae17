using UnityEngine;
using System.Text.RegularExpressions;
/// <summary>
/// 输入字符串事件间接管理类
/// </summary>
public class InputOnChangeEvent : MonoBehaviour
{
    public UILabel LegionNameLabel;
    public UILabel LegionWarnLabel;
    public int maxChars = 7;
    /// <summary>
    /// Letters, digits and the CJK range 一 to 龥, one or more, for the whole string.
    /// </summary>
    private string regexRegulation = "^[a-zA-Z0-9一-龥]+$";
    public void OnInputChanged()
    {
        // A name over the limit is cut first; the character check then runs on every name.
        if (maxChars >= 2 && LegionNameLabel.text.Length > maxChars)
        {
            LegionNameLabel.text = LegionNameLabel.text.Substring(0, maxChars);
        }
        MatchCollection matches = Regex.Matches(LegionNameLabel.text, regexRegulation);
        if (matches.Count == 0)
        {
            LegionWarnLabel.text = "只允许输入汉字字母数字";
        }
        // Fewer than two characters always sets this warning, whatever the limit.
        if (LegionNameLabel.text.Length < 2)
        {
            LegionWarnLabel.text = "字数不够";
        }
    }
}
