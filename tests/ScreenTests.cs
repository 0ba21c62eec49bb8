// Tests of the screens, through the scenes of example/.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a fresh run through Play.Start, optionally seeded with saved strings, then
/// drives the screens by clicks and timed waits. Assertions then read object state, the PlayerPrefs
/// saves and the logged lines. Play.Mark taken before an action limits log checks to the lines
/// logged after it.
/// </summary>
public class ScreenTests
{
	/// <summary>
	/// Builds a save from alternating key and value strings, so Save("a", "1", "b", "2") gives a →
	/// 1 and b → 2. A repeated key keeps its last value, and an odd count throws at pairs[i + 1].
	/// </summary>
	static Dictionary<string, string> Save(params string[] pairs)
	{
		Dictionary<string, string> save = new Dictionary<string, string>();
		for (int i = 0; i < pairs.Length; i += 2) save[pairs[i]] = pairs[i + 1];
		return save;
	}

	/// <summary>
	/// Per the gallery list assertions, a saved digit 0 shows child 0, a digit 1 shows child 1, and
	/// a digit 2 shows neither.
	/// </summary>
	static Transform Ending(int m, int child) { return Play.Obj("Ending" + m).transform.GetChild(child); }

	[Fact]
	public void TitleShowsCharactersAndStartsTheGame()
	{
		Play.Start();
		Assert.Equal("SceneTop", Play.Scene);
		for (int n = 1; n <= 3; n++) Assert.True(Play.Active("Chara" + n + "(Clone)"));
		Assert.Contains("Play BGM_Top (loop)", Engine.Log);
		Assert.True(BtnActController.GameButtonFlg);
		Assert.True(AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner.gcNend.isShown);
		Assert.False(Play.Active("NewHeart"));
		Assert.False(Play.Active("GallaryInfo(Clone)"));

		// The mark is taken after the title's music started, so only sounds caused by the click
		// are counted.
		int mark = Play.Mark;
		Play.Click("StartButton");
		Assert.Contains("PlayOneShot SE_GameStart", Play.Since(mark));
		Assert.Contains("Stop BGM_Top", Play.Since(mark));
		Assert.False(BtnActController.GameButtonFlg);
		// After 0.2 s the black fade-out is showing, and the game scene has loaded by 0.7 s.
		Play.Wait(0.2f);
		Assert.True(Play.Active("Effect_Brack_OUT"));
		Play.Wait(0.5f);
		Assert.Equal("SceneGamePlay", Play.Scene);
	}

	[Fact]
	public void CharacterSelectHighlightsTheChosenOneAndZooms()
	{
		Play.Start();
		Play.Click("StartButton");
		Play.Wait(1.5f);
		Animation_Chara[] charas = App_MainManager.Instance.C_AnimationChara;
		Play.Click("CharaButton2");
		// The chosen character stays at full red 255 while the other two are dimmed to 150. Its
		// layer rises to 3, above 2 and 1.
		Assert.Equal(new byte[] { 150, 255, 150 }, charas.Select(c => c.c_Spm.Color32RGBA.r));
		Assert.Equal(new[] { 2, 3, 1 }, charas.Select(c => c.c_Spm.LayerIndex));
		Assert.Equal(1501, charas[1].c_Spm.tk2dSpriteList[0].SortingOrder);
		Assert.Equal("Select_info_Chara2", Play.SpriteName("Info"));
		Assert.Equal(23f, Play.Obj("SelectArrow").transform.localPosition.x);
		Play.Wait(0.2f);
		// Only five characters of the message are typed after 0.2 s; the full text appears after a
		// further 2 s.
		Assert.Equal("みさきだよ！\n体を動".Substring(0, 5), Play.Text("MessageText"));
		Play.Wait(2f);
		Assert.Equal("みさきだよ！\n体を動かすのが大好き！", Play.Text("MessageText"));
		Assert.Equal("Name_CharaB", Play.SpriteName("CharaName"));

		int mark = Play.Mark;
		// Clicking the character already chosen replays no info animation and leaves the layers as
		// they were.
		Play.Click("CharaButton2");
		Assert.Equal(0, Play.Count("Animation Play Info", mark));
		Assert.Equal(new[] { 2, 3, 1 }, charas.Select(c => c.c_Spm.LayerIndex));

		Play.Click("OKButton");
		// OK zooms the chosen character to 1.2 and sets face 3.
		Assert.Equal(1.2f, charas[1].transform.localScale.x);
		Assert.Equal(3, charas[1].iFaceNo);
		Assert.False(Play.Active("SelectObjs"));
		Play.Click("TapButton");
		Play.Wait(0.6f);
		Play.Click("TapButton");
		Play.Wait(0.2f);
		Assert.True(Play.Active("Effect_White_OUT"));
		Play.Wait(0.5f);
		Assert.True(Play.Active("AnswerPanel"));
		Assert.Equal("1", Play.Text("QuestionNumber"));
	}

	[Fact]
	public void AnswersMoveTheGaugeAndTheEndingIsSaved()
	{
		Play.Start();
		Play.ToFirstQuestion(2);
		GamePlayMain play = GamePlayMain.Instance;
		Assert.Equal("一緒に走る", play.C_TextField.uLbAnswer_A.text);
		Assert.Equal("断る", play.C_TextField.uLbAnswer_D.text);

		// The slider runs opposite to the label: value = 1 - percent / 100, so 15 gives 0.85, 0
		// gives 1, and 100 gives 0.
		Play.Click("AnswerB");  // +15
		Assert.Equal("15", Play.Text("GageText"));
		Assert.Equal(0.85f, Play.Get<UISlider>("Gage").value, 3);
		Assert.Equal("2", Play.Text("QuestionNumber"));
		Play.Click("AnswerD");  // -5
		Play.Click("AnswerC");  // -10
		// The running score goes 15, 5, -5 → 0, then -10 → still 0, so the gauge never goes below
		// zero.
		Play.Click("AnswerC");  // -10: stays at 0
		Assert.Equal("0", Play.Text("GageText"));
		Assert.Equal(1f, Play.Get<UISlider>("Gage").value);
		Play.Click("AnswerB");  // +25
		// A final score of 25 picks gallery ending 2.
		Assert.Equal(2, App_MainManager.Instance._GalleryNo);
		Assert.Equal(25, App_MainManager.Instance._LoveGagePercentage);
		Assert.True(App_MainManager.Instance._NewEndingView);
		// One digit per ending; the 1 in the second place marks ending 2 as newly reached.
		Assert.Equal("010000", PlayerPrefs.GetString("Gallery_Chara02"));
		Play.Wait(0.6f);
		Assert.Equal("SceneLoad", Play.Scene);
		Play.Wait(1f);
		Assert.Equal("SceneGallery", Play.Scene);

		// The gauge itself keeps its label and slider within 0-100.
		Play.Start();
		Play.ToFirstQuestion(1);
		// 130 is clamped to 100, and -5 to 0.
		GamePlayMain.Instance.C_Gage._GageDataSet(130);
		Assert.Equal("100", Play.Text("GageText"));
		Assert.Equal(0f, Play.Get<UISlider>("Gage").value);
		GamePlayMain.Instance.C_Gage._GageDataSet(-5);
		Assert.Equal("0", Play.Text("GageText"));
	}

	[Fact]
	public void EndingPageAfterPlayShowsTheNewEnding()
	{
		Play.Start();
		Play.PlayRound(2, 0);
		Assert.Equal("SceneGallery", Play.Scene);
		Assert.Equal("「ずっと一緒に」", Play.Text("GalleryTitle"));
		Assert.Equal("06", Play.Text("EndingNo"));
		// Ending 06 shows all six stars.
		for (int i = 1; i <= 6; i++) Assert.True(Play.Active("Star" + i));
		Assert.True(Play.Active("New"));
		Assert.False(Play.Active("HomeButton"));
		Play.Wait(2f);
		Assert.Equal("テニスコートの思い出。\nみさきとの「ずっと一緒に」。", Play.Text("MessageText"));
		Play.TapThrough();
		Assert.Equal("SceneResults", Play.Scene);

		// An ending already seen is not new and keeps its save.
		Play.Start(Save("Gallery_Chara02", "000002"));
		Play.PlayRound(2, 0);
		Assert.False(Play.Active("New"));
		Assert.Equal("000002", PlayerPrefs.GetString("Gallery_Chara02"));
	}

	[Fact]
	public void ResultsSlideThroughThreePages()
	{
		Play.Start();
		Play.PlayRound(2, 0);
		Play.TapThrough();
		Assert.Equal("SceneResults", Play.Scene);
		Assert.Equal("「ずっと一緒に」", Play.Text("EndingTitle"));
		Assert.Equal("100", Play.Text("Numeric"));
		Assert.Equal(1f, Play.Get<UISlider>("GageSlider").value);
		Assert.Equal("Normal", Play.SpriteName("Difficulty"));
		Assert.Equal("みさきと過ごした日々は「ずっと一緒に」で終わった。\nテニスコートでラケットを手に、みさきは笑った。", Play.Text("MessageText"));
		Assert.Equal(6, App_MainManager.Instance.C_AnimationChara[1].iFaceNo);
		Assert.True(Play.Active("GalleryMini_CharaB(Clone)"));
		Assert.False(Play.Active("BackButton"));

		int mark = Play.Mark;
		Play.Click("NextButton");
		// Each Next slides the pages 640 to the left and moves the pointer from -3 on page 2 to 27
		// on page 3.
		Assert.Equal(-3f, Play.Obj("Pointer").transform.localPosition.x);
		// The banner is shown exactly once on entering page 2 and is hidden again on page 3.
		Assert.Equal(1, Play.Count("NendAdBanner Show spot=3002", mark));
		Play.Wait(1f);
		Assert.Equal(-640f, Play.Obj("Pages").transform.localPosition.x);
		Play.Click("NextButton");
		Assert.Equal(27f, Play.Obj("Pointer").transform.localPosition.x);
		Assert.False(AdsManager.instance.CArr_AdsBanner[1].gcAdsBanner.C_AdsDataBanner.gcNend.isShown);
		Play.Wait(1f);
		Play.Click("BackButton");
		Play.Wait(1f);
		Play.Click("NextButton");
		Play.Wait(1f);
		// Across Next, Back and Next, exactly one full-screen ad is logged, whichever of the three
		// logged forms it takes.
		Assert.Equal(1, Play.Since(mark).Count(l => l.StartsWith("ZucksInterstitial Show") || l.StartsWith("NendAdInterstitial Show") || l.StartsWith("i-mobile show im-inters")));

		Play.Click("GalleryButton");
		Play.Wait(1f);
		Assert.True(Play.Active("Chara01GalleryList(Clone)"));
	}

	[Fact]
	public void GalleryListShowsLocksAndHeartsPerCharacter()
	{
		Play.Start(Save("Gallery_Chara01", "120000"));
		Play.Click("GalleryButton");
		Play.Wait(1.5f);
		Assert.Equal("SceneGalleryList", Play.Scene);
		Assert.True(Play.Active("Chara01GalleryList(Clone)"));
		// The selected tab uses its _over sprite, sits at x -205 and is scaled to 1.1. Unselected
		// tabs stay at -213.
		Assert.Equal("End_Name1_over", Play.SpriteName("SideButton1"));
		Assert.Equal(new Vector3(-205, 0, 0).ToString(), Play.Obj("SideButton1").transform.localPosition.ToString());
		Assert.Equal(1.1f, Play.Obj("SideButton1").transform.localScale.x);
		Assert.Equal("End_Name2", Play.SpriteName("SideButton2"));
		Assert.Equal(-213f, Play.Obj("SideButton2").transform.localPosition.x);
		Assert.False(Ending(1, 0).gameObject.activeSelf);
		Assert.True(Ending(1, 1).gameObject.activeSelf);
		Assert.False(Ending(2, 0).gameObject.activeSelf);
		Assert.False(Ending(2, 1).gameObject.activeSelf);
		Assert.True(Ending(3, 0).gameObject.activeSelf);

		int mark = Play.Mark;
		// Ending 3 has digit 0 and is locked, so clicking it plays no sound and stays on the list.
		Play.Click("Ending3");
		Play.Wait(1f);
		Assert.Equal(0, Play.Count("PlayOneShot SE_Button", mark));
		Assert.Equal("SceneGalleryList", Play.Scene);

		Play.Click("SideButton2");
		Assert.True(Play.Active("Chara02GalleryList(Clone)"));
		Assert.False(Play.Active("Chara01GalleryList(Clone)"));
		Assert.Equal("End_Name2_over", Play.SpriteName("SideButton2"));
		Assert.Equal("End_Name1", Play.SpriteName("SideButton1"));
		Play.Click("SideButton1");
		mark = Play.Mark;
		// Ending 2 has digit 2 and is open; its click sounds and opens the gallery page for number
		// 2.
		Play.Click("Ending2");
		Assert.Equal(1, Play.Count("PlayOneShot SE_Button", mark));
		Play.Wait(1f);
		Assert.Equal("SceneGallery", Play.Scene);
		Assert.Equal(2, App_MainManager.Instance._GalleryNo);
	}

	[Fact]
	public void GalleryPageFromTheListMarksTheEndingSeen()
	{
		// With Gallery_Special at "1" the fourth tab is available.
		Play.Start(Save("Gallery_Chara03", "100000", "Gallery_Special", "1"));
		Play.Click("GalleryButton");
		Play.Wait(1.5f);
		Play.Click("SideButton3");
		Play.Click("Ending1");
		Play.Wait(1f);
		Assert.Equal("「すれ違い」", Play.Text("GalleryTitle"));
		Assert.Equal("01", Play.Text("EndingNo"));
		Assert.True(Play.Active("Star1"));
		Assert.False(Play.Active("Star2"));
		Assert.True(Play.Active("HomeButton"));
		Assert.False(Play.Active("New"));
		Play.TapThrough();
		Assert.Equal("SceneGalleryList", Play.Scene);
		// Viewing ending 1 from the list turns its digit from 1 into 2, which also hides its child
		// 1 marker.
		Assert.Equal("200000", PlayerPrefs.GetString("Gallery_Chara03"));
		Assert.True(Play.Active("Chara03GalleryList(Clone)"));
		Assert.False(Ending(1, 1).gameObject.activeSelf);

		Play.Click("SideButton4");
		Play.Click("Ending1");
		Play.Wait(1f);
		Assert.Equal("「卒業の日」", Play.Text("GalleryTitle"));
		Assert.True(Play.Active("Star6"));
	}

	[Fact]
	public void UnlockNoticesOnTheTitle()
	{
		// A digit 1 for character 3 shows that character's notice on the title and selects
		// character 3.
		Play.Start(Save("Gallery_Chara03", "000001"));
		Assert.True(Play.Active("GallaryInfo(Clone)"));
		Assert.Equal(3, App_MainManager.Instance._CharacterNo);
		Assert.True(Play.Active("NewHeart"));

		// When every ending of all three characters is at 2, the special notice shows and
		// Gallery_Special is saved as "1".
		Play.Start(Save("Gallery_Chara01", "222222", "Gallery_Chara02", "222222", "Gallery_Chara03", "222222"));
		Assert.True(Play.Active("GallaryInfo_Special(Clone)"));
		Assert.Equal("1", PlayerPrefs.GetString("Gallery_Special"));
		Assert.True(Play.Active("NewHeart"));

		// Restarting on the same save shows neither notice, so each notice appears once.
		Play.Start(keepSave: true);
		Assert.False(Play.Active("GallaryInfo_Special(Clone)"));
		Assert.False(Play.Active("GallaryInfo(Clone)"));

		// A single 0 digit anywhere withholds the special notice and the heart.
		Play.Start(Save("Gallery_Chara01", "222222", "Gallery_Chara02", "222202", "Gallery_Chara03", "222222"));
		Assert.False(Play.Active("GallaryInfo_Special(Clone)"));
		Assert.False(Play.Active("NewHeart"));
	}

	[Fact]
	public void MessageBoxTypesPagesAndSendsItsMessage()
	{
		Play.Start(Save("Gallery_Special", "2"));
		Play.Click("GalleryButton");
		Play.Wait(1.5f);
		Play.Click("SideButton4");
		Play.Click("Ending1");
		Play.Wait(0.6f);
		string typed = Play.Text("MessageText");
		// After 0.6 s only part of the first page is typed; the text is checked to be a prefix of
		// the full page.
		Assert.InRange(typed.Length, 1, 12);
		Assert.StartsWith(typed, "ひより、みさき、れいな。\n三人と過ごした一年の記念。");
		Play.Wait(0.5f);
		Assert.NotEqual("ひより、みさき、れいな。\n三人と過ごした一年の記念。", Play.Text("MessageText"));
		// A tap during typing completes the current page instead of advancing.
		Play.Click("TapButton");
		Assert.Equal("ひより、みさき、れいな。\n三人と過ごした一年の記念。", Play.Text("MessageText"));
		Assert.Equal("Name_CharaA", Play.SpriteName("CharaName"));
		// The next tap starts the following page, with a new speaker sprite, typed from the
		// beginning again.
		Play.Click("TapButton");
		Assert.True(Play.Text("MessageText").Length < "また会おうね！".Length);
		Assert.Equal("Name_CharaB", Play.SpriteName("CharaName"));
		Play.Wait(0.5f);
		Assert.Equal("また会おうね！", Play.Text("MessageText"));
		Assert.Equal("SceneGallery", Play.Scene);
		// A tap after the last page leaves for the gallery list.
		Play.Click("TapButton");
		Play.Wait(1f);
		Assert.Equal("SceneGalleryList", Play.Scene);
	}

	/// <summary>Receives what a button sends, to see the argument's form.</summary>
	class Probe : MonoBehaviour
	{
		/// <summary>
		/// Every value sent to Take is kept in arrival order, so the button test can check its type
		/// and content.
		/// </summary>
		public List<object> got = new List<object>();
		void Take(object value) { got.Add(value); }
	}

	[Fact]
	public void ButtonsSendTheirFunctionUnlessTurnedOff()
	{
		Play.Start();
		int mark = Play.Mark;
		Play.Click("ReviewButton");
		Assert.Equal(1, Play.Count("OpenURL", mark));
		// While ButtonPushFlag(false) is in effect, a click opens nothing.
		BtnActController.ButtonPushFlag(false);
		Play.Click("ReviewButton");
		Assert.Equal(1, Play.Count("OpenURL", mark));
		// DoNotUseflags makes the button ignore that flag, so the next click opens again.
		Play.Get<GameButtonManager>("ReviewButton").DoNotUseflags = true;
		Play.Click("ReviewButton");
		Assert.Equal(2, Play.Count("OpenURL", mark));

		GameButtonManager button = Play.Get<GameButtonManager>("LineButton");
		Probe probe = button.gameObject.AddComponent<Probe>();
		button.DoNotUseflags = true;
		button.TargetObj = button.gameObject;
		button.functionName = "Take";
		// With ArgumentUseFlg on, the int is sent as a boxed int. Once strArgument is set the
		// string is sent instead, and arrFlg sends both as a string array, with 7 turned into "7".
		button.ArgumentUseFlg = true;
		button.intArgument = 7;
		Play.Click("LineButton");
		button.strArgument = "ab";
		Play.Click("LineButton");
		button.arrFlg = true;
		Play.Click("LineButton");
		Assert.Equal(7, probe.got[0]);
		Assert.Equal("ab", probe.got[1]);
		Assert.Equal(new[] { "7", "ab" }, probe.got[2]);

		// ObjectSelect with no target sends nothing and plays no click sound.
		button.TargetObj = null;
		button.TargetType = MainButtonManager.enumTargetType.ObjectSelect;
		mark = Play.Mark;
		Play.Click("LineButton");
		Assert.Equal(3, probe.got.Count);
		Assert.Equal(0, Play.Count("PlayOneShot", mark));

		// The results' button to the game.
		Play.PlayRound(3, 1);
		Play.TapThrough();
		// From the results screen the game restarts at character select, showing the first
		// character's info rather than the one just played.
		Play.Click("GameButton");
		Play.Wait(1.5f);
		Assert.Equal("SceneGamePlay", Play.Scene);
		Assert.Equal("Select_info_Chara1", Play.SpriteName("Info"));
	}

	[Fact]
	public void SceneChangeFadesOutAndIn()
	{
		Play.Start();
		Play.Click("GalleryButton");
		Assert.False(BtnActController.GameButtonFlg);
		UISprite fade = Play.Get<UISprite>("Effect_Brack_OUT");
		// The fade is a black sprite under EffectPanel; at 0.25 s its alpha is about half.
		Assert.Equal(Color.black.r, fade.color.r);
		Assert.Equal("EffectPanel", fade.transform.parent.name);
		Play.Wait(0.25f);
		Assert.InRange(fade.alpha, 0.4f, 0.6f);
		Play.Wait(0.3f);
		Assert.Equal("SceneGalleryList", Play.Scene);
		// The scene left behind is remembered as SceneTop.
		Assert.Equal("SceneTop", AppSceneLoad.OldLoadString);
		Assert.True(Play.Active("Effect_Brack_IN"));
		Assert.False(BtnActController.GameButtonFlg);
		Play.Wait(0.6f);
		Assert.False(Play.Active("Effect_Brack_IN"));
		// Buttons stay off through the fade-in and come back on only once it has gone.
		Assert.True(BtnActController.GameButtonFlg);

		// Back on the title its buttons are on at once, but the fade-in's collider catches a tap.
		Play.Click("BackButton");
		Play.Wait(0.55f);
		int mark = Play.Mark;
		Play.Click("StartButton");
		Assert.Equal(0, Play.Count("PlayOneShot SE_GameStart", mark));
		// The StartButton click is logged as caught by the fade-in and plays no start sound.
		Assert.Equal(1, Play.Count("tap caught by Effect_Brack_IN", mark));
	}

	[Fact]
	public void SoundPlaysMusicAndEffects()
	{
		Play.Start();
		AudioManager audio = GC.C_AudioManager;
		int mark = Play.Mark;
		// Starting a new BGM stops the one playing first. An effect plays one-shot without
		// stopping the music, and _Stop with the BGM type logs the stop of the current track.
		audio._Play("BGM_Results");
		audio._Play("SE_Button");
		audio._Stop(enumSoundType.BGM, true);
		audio._Play("BGM_Top");
		Assert.Equal(new[] { "Stop BGM_Top", "Play BGM_Results (loop)", "PlayOneShot SE_Button", "Stop BGM_Results", "Play BGM_Top (loop)" }, Play.Since(mark));
	}

	[Fact]
	public void ShareAndReviewOpenTheirAddresses()
	{
		Play.Start();
		int mark = Play.Mark;
		Play.Click("LineButton");
		Play.Click("TwitterButton");
		Play.Click("ReviewButton");
		SocialManager.Instance.call_Twitter_URL(1, "100点");
		// Keeps only opened addresses, cutting the 8-character "OpenURL " prefix.
		List<string> opened = Play.Since(mark).Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8)).ToList();
		Assert.Equal("https://example.com/s/line", opened[0]);
		Assert.Equal("https://example.com/s/twitter", opened[1]);
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.lovequiz", opened[2]);
		string tweet = opened[3].Substring("https://twitter.com/intent/tweet?text=".Length);
		// The tweet text is URL-escaped with no raw spaces; unescaped, it carries the score, the
		// tag and the store address.
		Assert.DoesNotContain(" ", tweet);
		Assert.Equal("好感度クイズで遊んだよ！ 100点 #好感度クイズ [Android]https://play.google.com/store/apps/details?id=com.example.lovequiz", WWW.UnEscapeURL(tweet));
	}
}
