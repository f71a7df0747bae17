using UnityEngine;
using Xunit;

/// <summary>Names checked as they are typed: the profile's on the name screen, the alliance's on its founding page.</summary>
[Collection("Game")]
public class NameJobTests
{
	public NameJobTests(LoggedInGame game)
	{
	}

	/// <summary>
	/// The name screen (LoginPrefab): typing runs the input's change callback (TextEditVirtual), where LoginSceneController
	/// tells a name over 7 characters (Login_7) or one with a dot (Login_8); the join button is off until the name passes.
	/// </summary>
	[Fact]
	public void NameScreenChecksTheNameAsItIsTyped()
	{
		GameObject screen = (GameObject)Object.Instantiate(Resources.Load("LoginPrefab"));
		try
		{
			PlayerLoop.RunFrames(2);
			LoginSceneController login = screen.GetComponentInChildren<LoginSceneController>();
			UIButton join = screen.GetComponentInChildren<CreateNewProfilButton>().GetComponent<UIButton>();
			Assert.False(join.enabled);
			Player.Program.TypeText(login.LoginInput, "Mar lowensky");
			PlayerLoop.RunFrames(1);
			Assert.Equal("Login_7", login.LabelError.text);
			Assert.False(join.enabled);
			Player.Program.TypeText(login.LoginInput, "Mr.X");
			PlayerLoop.RunFrames(1);
			Assert.Equal("Login_8", login.LabelError.text);
			Assert.False(join.enabled);
			Player.Program.TypeText(login.LoginInput, "Tester");
			PlayerLoop.RunFrames(1);
			Assert.Equal("", login.LabelError.text);
			Assert.True(join.enabled);
		}
		finally
		{
			Object.Destroy(screen);
			PlayerLoop.RunFrames(1);
		}
	}

	/// <summary>
	/// The founding page's name box runs InputOnChangeEvent as it is typed: under 2 characters it warns; a name over 7 is cut to
	/// 7; any name, cut or not, that holds other characters than letters, digits and CJK gets a warning.
	/// </summary>
	[Fact]
	public void FoundingPageChecksTheNameAsItIsTyped()
	{
		LegionSystemMgr legion = LegionSystemMgr.Instance();
		if (DataCenter.Instance.player.LegionID != 0) legion.AllianceQuitReq();
		Assert.True(PlayerLoop.RunUntil(() => DataCenter.Instance.player.LegionID == 0, 600), "no alliance");
		LevelCreation.Instance.CloseCurrentDlg();
		LevelCreation.MenuActivated = false;
		PlayerLoop.RunFrames(2);
		LevelCreation.Instance.LegionUIShow();
		Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("LegionFoundContext/FoundButton") != null, 600), "dialog");
		PlayerLoop.RunFrames(2);
		UIInput name = GameObject.Find("LegionFoundContext/LegionName").GetComponent<UIInput>();
		InputOnChangeEvent check = name.GetComponent<InputOnChangeEvent>();
		Player.Program.TypeText(name, "W");
		Assert.Equal("字数不够", check.LegionWarnLabel.text);
		Player.Program.TypeText(name, "Iron Wolves");
		Assert.Equal("Iron Wo", GameObject.Find("TagParent/TabFound").GetComponent<LegionFoundTypeTag>().LegionName.text);
		Assert.Equal("只允许输入汉字字母数字", check.LegionWarnLabel.text);
		Player.Program.TypeText(name, "W");
		Assert.Equal("字数不够", check.LegionWarnLabel.text);
		Player.Program.TypeText(name, "Mr.X");
		Assert.Equal("只允许输入汉字字母数字", check.LegionWarnLabel.text);
		LevelCreation.Instance.CloseCurrentDlg();
		LevelCreation.MenuActivated = false;
		PlayerLoop.RunFrames(2);
	}
}
