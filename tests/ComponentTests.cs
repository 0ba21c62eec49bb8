// Parts the engine calls on objects (Awake, Reset, Start, per-frame updates, animation events and
// particle collisions), each through the stand-in engine calling them.
using System.Reflection;
using MyLibrary;
using MyLibrary_CSVLoad;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// Builds two child sprites with sorting orders 1 and 2, so the tests can see what each
	/// component adds to a known starting order.
	/// </summary>
	static GameObject Sprites(string name)
	{
		GameObject go = new GameObject(name);
		for (int i = 1; i <= 2; i++)
		{
			GameObject child = new GameObject("Sprite" + i);
			child.transform.parent = go.transform;
			child.AddComponent<tk2dSprite>().SortingOrder = i;
		}
		return go;
	}

	[Fact]
	public void SpriteLayersAndColours()
	{
		Play.Start();
		tk2d_Layer layer = null;
		tk2d_Color colour = null;
		tk2d_SpriteManager manager = null;
		Engine.Build(() =>
		{
			layer = Sprites("Layer").AddComponent<tk2d_Layer>();
			colour = Sprites("Colour").AddComponent<tk2d_Color>();
			manager = Sprites("Manager").AddComponent<tk2d_SpriteManager>();
		});
		tk2dSprite[] sprites = layer.GetComponentsInChildren<tk2dSprite>();
		// The expected values fit layer × 500 plus the sprite's starting order. Layer 3 gives 1501
		// and 1502, and a later layer 1 gives 501, not a sum with the earlier value.
		layer.set_Layer(3);
		Assert.Equal(new[] { 1501, 1502 }, new[] { sprites[0].SortingOrder, sprites[1].SortingOrder });
		layer.set_Layer(1);
		Assert.Equal(501, sprites[0].SortingOrder);

		// Colours are compared as Color32 text. A brightness of 128 sets r, g and b to 128 and
		// leaves alpha at 255.
		colour.set_Color(128);
		Assert.Equal(new Color32(128, 128, 128, 255).ToString(), ((Color32)colour.tk2dSpriteList[1].color).ToString());

		// Alpha 100 and brightness 150, set separately, both show in one colour. Layer 2 then
		// gives sprite 2 the order 1002.
		manager.set_Color32Alpha(100);
		manager.set_Color32Brightness(150);
		Assert.Equal(new Color32(150, 150, 150, 100).ToString(), ((Color32)manager.tk2dSpriteList[0].color).ToString());
		manager.set_Layer(2);
		Assert.Equal(1002, manager.tk2dSpriteList[1].SortingOrder);
	}

	[Fact]
	public void ParticlesRenderQueuesAndEventSounds()
	{
		Play.Start();
		GameObject fx = null, front = null, back = null, none = null;
		Engine.Build(() =>
		{
			fx = new GameObject("Fx");
			ParticleSystem ps = fx.AddComponent<ParticleSystem>();
			fx.AddComponent<Renderer>();
			ps.Play();
			Scenes.Set(fx.AddComponent<AmEvent_Particle>(), "ps", ps);
			fx.AddComponent<ParticleLayer>();
			front = new GameObject("Front");
			front.AddComponent<Renderer>();
			new GameObject("Child").transform.parent = front.transform;
			front.transform.GetChild(0).gameObject.AddComponent<Renderer>();
			front.AddComponent<NGUI_Render>().RenderType = EnumRenderType.Flomt;
			back = new GameObject("Back");
			back.AddComponent<Renderer>();
			back.AddComponent<NGUI_Render>().RenderType = EnumRenderType.Back;
			none = new GameObject("None");
			none.AddComponent<Renderer>();
			none.AddComponent<NGUI_Render>();
		});
		ParticleSystem particles = fx.GetComponent<ParticleSystem>();
		// Although the system was played during the build, it is expected to be stopped once setup
		// ends, with its material starting at queue 3000.
		Assert.False(particles.isPlaying);
		Assert.Equal(3000, fx.renderer.sharedMaterial.renderQueue);
		fx.SendMessage("ParticlePlay");
		Assert.True(particles.isPlaying);
		fx.SendMessage("ParticleStop");
		Assert.False(particles.isPlaying);
		Scenes.Set(fx.GetComponent<ParticleLayer>(), "SortingLayerON", true);
		// With SortingLayerON set, layer 5 adds 5 to both the render queue and the sorting order,
		// giving 3005.
		fx.GetComponent<ParticleLayer>().set_Layer(5);
		Assert.Equal(3005, fx.renderer.sharedMaterial.renderQueue);
		Assert.Equal(3005, fx.renderer.sortingOrder);

		// Flomt gives 4000 to the object and to its child, Back gives -4000, and no render type
		// leaves the stub's default of 2000.
		Assert.Equal(4000, front.renderer.material.renderQueue);
		Assert.Equal(4000, front.transform.GetChild(0).gameObject.renderer.material.renderQueue);
		Assert.Equal(-4000, back.renderer.material.renderQueue);
		Assert.Equal(2000, none.renderer.material.renderQueue);

		GameObject voice = new GameObject("Voice");
		AudioSource source = voice.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = "SE_Kiss" };
		Scenes.Set(voice.AddComponent<Animation_AudioSource>(), "AudioS", source);
		Scenes.Set(voice.AddComponent<OnParticleCollision_PlaySound>(), "AudioS", source);
		int mark = Play.Mark;
		// The animation event and the particle collision each play SE_Kiss as a one-shot.
		voice.SendMessage("AudioSource_Play");
		voice.SendMessage("OnParticleCollision", fx);
		Assert.Equal(new[] { "PlayOneShot SE_Kiss", "PlayOneShot SE_Kiss" }, Play.Since(mark));
	}

	[Fact]
	public void HelperLibraries()
	{
		// ToHalfAdjust rounds halves away from zero, so 1.25 and -1.25 become 1.3 and -1.3.
		// FloatRoundDown rounds toward negative infinity, so 1.25 becomes 1.2 and -1.25 becomes
		// -1.3.
		Assert.Equal(1.3, MyMethod.ToHalfAdjust(1.25, 1));
		Assert.Equal(-1.3, MyMethod.ToHalfAdjust(-1.25, 1));
		Assert.Equal(1.2f, MyMethod.FloatRoundDown(1.25f, 1));
		Assert.Equal(-1.3f, MyMethod.FloatRoundDown(-1.25f, 1));
		Assert.Equal(6f, MyMethod.GreatestCommonDivisor(12, 18));
		Assert.Equal(5f, MyMethod.GreatestCommonDivisor(0, 5));
		// @ becomes a line break and # splits the text; text without # comes back as one item.
		Assert.Equal("A\nB", MyMethod._TextReplacement("A@B"));
		Assert.Equal(new[] { "A", "B" }, MyCSVLoad._TextSplit("A#B"));
		Assert.Equal(new[] { "AB" }, MyCSVLoad._TextSplit("AB"));

		// The grid is indexed [row, column]. The quoted field keeps its comma and turns the
		// doubled quote into one, the empty field stays empty, and the short last row still fills
		// columns 0 and 1.
		string[,] grid = MyCSVLoad.CSVLoad(new TextAsset { text = "tag,text,point\nQ1,\"a,b\"\"c\",5\nQ2,,-3\nlast,row" });
		Assert.Equal("a,b\"c", grid[1, 1]);
		Assert.Equal("", grid[2, 1]);
		Assert.Equal("-3", grid[2, 2]);
		Assert.Equal(2, MyCSVLoad._SearchGyou_ReturnIndex(grid, 0, "Q2"));
		Assert.Equal("row", grid[3, 1]);
		Assert.Equal(2, MyCSVLoad._SearchRetu_ReturnIndex(grid, 1, "5"));

		Play.Start();
		GameObject parent = new GameObject("Parent");
		GameObject copy = MyMethod._ObjectInstanceStartRetrun("Gallery/Chara04GalleryList", parent.transform, new Vector3(2, 2, 1), new Vector3(5, 6, 0));
		Assert.Same(parent.transform, copy.transform.parent);
		Assert.Equal(new Vector3(5, 6, 0).ToString(), copy.transform.localPosition.ToString());

		GameObject fade = new GameObject("Fade");
		UISprite sprite = fade.AddComponent<UISprite>();
		MyMethod._setTweenAlpha(ref fade, 0.5f);
		Play.Wait(0.25f);
		// Halfway through the 0.5 s fade the alpha lies near 0.5; 0.55 s in, it is 0.
		Assert.InRange(sprite.alpha, 0.4f, 0.6f);
		Play.Wait(0.3f);
		Assert.Equal(0f, sprite.alpha);

		Animation_Chara chara = App_MainManager.Instance.C_AnimationChara[0];
		// ChangeString_PushInt is non-public, so it is reached by reflection. It returns the digit
		// at the given index: 7 for "0712" at index 1, and -1 where that character is not a digit.
		MethodInfo digit = typeof(Animation_DataLibrary).GetMethod("ChangeString_PushInt", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(7, digit.Invoke(chara, new object[] { "0712", 1 }));
		Assert.Equal(-1, digit.Invoke(chara, new object[] { "0x", 1 }));
		chara.FaceChange(GameManager.enumSceneType.Result, 3);
		Assert.Equal("CharaAnimation_Results_3(Clone)", chara.transform.GetChild(chara.transform.childCount - 1).name);
	}

	[Fact]
	public void UiTimeIgnoresTimeScaleAndTouchKeepsItsFields()
	{
		Play.Start();
		GameObject go = new GameObject("Anim");
		tk2dUISpriteAnimator animator = go.AddComponent<tk2dUISpriteAnimator>();
		tk2dUITime.Init();
		Assert.Equal(Time.maximumDeltaTime, tk2dUITime.deltaTime);
		Time.timeScale = 0.5f;
		// At time scale 0.5, one step still gives a UI delta of one whole frame, so the scale is
		// ignored.
		Engine.Step();
		tk2dUITime.Update();
		Assert.Equal(Engine.FrameTime, tk2dUITime.deltaTime, 5);
		// With time stopped for 0.5 s, the UI delta is expected to be 1/15 s, and the animator
		// still advances its clip by that much per step.
		Time.timeScale = 0f;
		Engine.Run(0.5f);
		tk2dUITime.Update();
		Assert.Equal(1f / 15f, tk2dUITime.deltaTime, 5);
		float before = animator.ClipTimeSeconds;
		Engine.Step();
		Assert.Equal(before + 1f / 15f, animator.ClipTimeSeconds, 5);
		// Time.timeScale is static, so it is set back to 1 before the test goes on.
		Time.timeScale = 1f;

		tk2dUITouch touch = new tk2dUITouch(new Touch { phase = TouchPhase.Moved, fingerId = 2, position = new Vector2(3, 4), deltaPosition = new Vector2(1, 0), deltaTime = 0.5f });
		Assert.Equal(TouchPhase.Moved, touch.phase);
		Assert.Equal(2, touch.fingerId);
		// ToString lists the phase, finger id, position, delta position and delta time, with the
		// vectors in one-decimal form.
		Assert.Equal("Moved,2,(3.0, 4.0),(1.0, 0.0),0.5", touch.ToString());
		Assert.Equal(tk2dUITouch.MOUSE_POINTER_FINGER_ID, new tk2dUITouch(TouchPhase.Began, tk2dUITouch.MOUSE_POINTER_FINGER_ID, Vector2.zero, Vector2.zero, 0).fingerId);
	}
}
