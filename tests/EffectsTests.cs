using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Runs beside the started client (its fixture), so the animation modules are the ones GameApp registered.
[Collection("Client")]
public class EffectsTests : IDisposable
{
    readonly ClientFixture m_client;
    readonly string m_tmp = Path.Combine(Path.GetTempPath(), "effectstests-" + Guid.NewGuid().ToString("N"));
    readonly List<GameObject> m_objects = new List<GameObject>();

    public EffectsTests(ClientFixture client)
    {
        m_client = client;
    }

    public void Dispose()
    {
        // Flag and Sword are children of Avatar, so they go with it.
        foreach (GameObject go in m_objects) UnityEngine.Object.Destroy(go);
        // Destroy takes effect at the end of a frame, so one frame runs before the folder is
        // deleted.
        EngineLoop.Frame(0.01f);
        if (Directory.Exists(m_tmp)) Directory.Delete(m_tmp, true);
    }

    static string ShippedResources([CallerFilePath] string src = "")
    {
        // This is where WithResourcesIn returns Resources, so later tests load the shipped assets.
        return Path.Combine(Path.GetDirectoryName(src), "..", "002_NetMessageCommon", "Resources");
    }

    // Points Resources at a temp folder for one test's body (no frames run meanwhile), then back.
    void WithResourcesIn(string folder, Action body)
    {
        Application.SetHostPaths(Path.Combine(m_tmp, folder), m_client.DataRoot);
        try { body(); }
        finally { Application.SetHostPaths(ShippedResources(), m_client.DataRoot); }
    }

    GameObject Make(string name)
    {
        GameObject go = new GameObject(name);
        m_objects.Add(go);
        return go;
    }

    void Write(string path, string text)
    {
        string full = Path.Combine(m_tmp, path);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, text);
    }

    // ---- Animation events

    [Fact]
    public void AnimationUtil_ClipEventCallsBackWhenThePlayingClipReachesIt()
    {
        GameObject card = Make("Card");
        Animation animation = card.AddComponent<Animation>();
        int closed = 0;
        // The event sits at 0.25 s. After 0.1 s it has not fired; after 0.3 s it has fired once.
        AnimationUtil.registAnimationEvent(card, "CardFadeout", () => closed++, 0.25f);

        animation.Play("CardFadeout");
        EngineLoop.Frame(0.1f);
        Assert.Equal(0, closed);
        EngineLoop.Frame(0.2f);
        Assert.Equal(1, closed);
    }

    [Theory]
    [InlineData("PostLocalMessageType", "PassiveSkillAttackByMove", LocalMessageType.PassiveSkillAttackByMove)]
    [InlineData("PlayNormalAttacked", null, LocalMessageType.NormalAttackByMove)]
    [InlineData("PlayPassiveSkillAttacked", null, LocalMessageType.PassiveSkillAttackByMove)]
    public void AnimationEvent_ReachesTheModuleOfItsFunctionNameWhichPostsTheLocalMessage(string function, string param, LocalMessageType expected)
    {
        AnimationEventHandlerModuleManager manager = Singleton<AnimationEventHandlerModuleManager>.getSingleton();
        Recorder recorder = new Recorder();
        EventSystem events = Singleton<EventSystem>.getSingleton();
        // The event system is a shared singleton, so the recorder is removed in finally.
        events.subscribeEvent((int)expected, recorder);
        try
        {
            AnimationEventParam ps = new AnimationEventParam { gameObjectOfAnimation = Make("Avatar"), paramData = param };
            GameUtil.DispatchEvent((int)manager.getAnimationEventMessageType(function), ps);
            Assert.Equal(new[] { (int)expected }, recorder.Ids);
            // An unknown function name throws a plain Exception rather than returning a default.
            Assert.Throws<Exception>(() => manager.getAnimationEventMessageType("NoSuchFunction"));
        }
        finally
        {
            events.unregisterByEventObserver(recorder);
        }
    }

    [Fact]
    public void TriggerEffect_ActsOnTheAnchorOfEveryListHoldingTheTriggerName()
    {
        GameObject avatar = Make("Avatar");
        GameObject flag = new GameObject("Flag");
        flag.transform.SetParent(avatar.transform);
        GameObject sword = new GameObject("Sword");
        sword.transform.SetParent(avatar.transform);
        sword.AddComponent<Animation>();
        AnimationEventData data = avatar.AddComponent<AnimationEventData>();
        data.m_setActiveTriggerDataList.Add(new SetActiveTriggerData { m_triggerName = "hit", m_anchorName = "Flag", m_isActive = false });
        data.m_animationTriggerDataList.Add(new AnimationTriggerData { m_triggerName = "hit", m_anchorName = "Sword", m_animationClipName = "swing" });
        data.m_setActiveTriggerDataList.Add(new SetActiveTriggerData { m_triggerName = "other", m_anchorName = "Sword", m_isActive = false });
        int swings = 0;
        // An event at 0 fires on the first frame after the clip starts.
        AnimationUtil.registAnimationEvent(sword, "swing", () => swings++, 0f);

        AnimationEventHandlerModuleManager manager = Singleton<AnimationEventHandlerModuleManager>.getSingleton();
        GameUtil.DispatchEvent((int)manager.getAnimationEventMessageType("TriggerEffect"),
            new AnimationEventParam { gameObjectOfAnimation = avatar, paramData = "hit" });
        EngineLoop.Frame(0.02f);
        // Only "hit" entries act: Flag is hidden and Sword swings. The "other" entry that would
        // hide Sword is ignored.
        Assert.False(flag.activeSelf);
        Assert.True(sword.activeSelf);
        Assert.Equal(1, swings);
    }

    class Recorder : EventObserver
    {
        public readonly List<int> Ids = new List<int>();
        public void OnHandleEvent(EventObject eventObject) { Ids.Add(eventObject.m_eventId); }
    }

    // ---- UI effects

    [Fact]
    public void UIEffectDemo_FilmsTheEffectIntoTheRawImageOfItsPanelAndDropsTheStudioOnClose()
    {
        ViewModuleManager views = Singleton<ViewModuleManager>.getSingleton();
        views.openView(ViewModuleName.UIEffectDemoPanelViewModule);
        try
        {
            // The studio's name joins the prefab clone's name with its RawImage's name.
            GameObject studio = GameObject.Find("UIEffect(Clone)PG_UIEffect");
            GameObject anchor = GameUtil.FindGameObjectByName(studio, "PG_EffectAnchor");
            Assert.Equal("GiveGold(Clone)", anchor.transform.GetChild(0).name);
            RenderTexture target = GameUtil.FindGameObjectByName(studio, "PG_UIEffectCamera").GetComponent<Camera>().targetTexture;
            Assert.Equal(256, target.width);
            // The panel's RawImage shows the very texture the studio camera renders into.
            Assert.Same(target, GameObject.Find("PG_UIEffect").GetComponent<UnityEngine.UI.RawImage>().texture);
        }
        finally
        {
            views.closeView(ViewModuleName.UIEffectDemoPanelViewModule);
        }
        // One frame lets the closed view's destroy take effect.
        EngineLoop.Frame(0.02f);
        Assert.Null(GameObject.Find("UIEffect(Clone)PG_UIEffect"));
    }

    // ---- Resources and asset bundles

    [Fact]
    public void ResourcesExt_LoadsFromTheDiskBundleThenThePackagedBundleThenResources()
    {
        Write("bundles/Cards/a.bytes", "disk a");
        Write("res/Cards/a.txt", "resources a");
        Write("res/AssetBundles/Cards/b.bytes", "package b");
        Write("res/Cards/b.txt", "resources b");
        Write("res/Cards/c.txt", "resources c");
        // The path ends in a slash, like the default "Resources/" restored below.
        ResourcesExt.setAssetBundleResourcesPath(Path.Combine(m_tmp, "bundles") + "/");
        try
        {
            WithResourcesIn("res", () =>
            {
                // a is both on disk and in Resources, and the disk bundle wins.
                Assert.Equal("disk a", ResourcesExt.Load<TextAsset>("Cards/a").text);
                // b is in the packaged bundle and in Resources, and the package wins.
                Assert.Equal("package b", ResourcesExt.Load<TextAsset>("Cards/b").text);
                Assert.Equal("resources c", ResourcesExt.Load<TextAsset>("Cards/c").text);
            });
        }
        finally
        {
            ResourcesExt.setAssetBundleResourcesPath("Resources/");
        }
    }

    [Fact]
    public void ResourcesExt_LoadAsyncCompletesOnTheNextFrame()
    {
        LoadAsyncRequest request = ResourcesExt.LoadAsync("InScene/Number/NumberInScene0", typeof(TextAsset));
        // Not done until a frame has run.
        Assert.False(request.isDone);
        EngineLoop.Frame(0.02f);
        Assert.True(request.isDone);
        Assert.StartsWith("{\"frames\"", ((TextAsset)request.asset).text);
    }

    // ---- TexturePacker atlases

    [Fact]
    public void TPFrameManager_FindsAFrameOfTheShippedNumberAtlas()
    {
        TPFrameManager manager = new TPFrameManager();
        manager.Init();
        manager.InitByTexturePackerJson("InScene/Number", TPFrameName.NumberInScene);

        TPFrameInfo frame = manager.GetTPFrameInfoBySourceResourceName(TPFrameName.NumberInScene, "12");
        Assert.Equal("InScene/Number/NumberInScene0", frame.texturePath);
        Assert.Equal(new Rect(384, 0, 32, 48), frame.frame);
        // An unknown frame name gives null, and so does an atlas never loaded.
        Assert.Null(manager.GetTPFrameInfoBySourceResourceName(TPFrameName.NumberInScene, "99"));
        Assert.Null(manager.GetTPFrameInfos(TPFrameName.CardInHandInScene));
    }

    [Fact]
    public void TPFrameManager_ReadsNumberedPartsUpToTheFirstGap()
    {
        // Parts 0, 1 and 3 exist. Reading stops at the missing part 2, so f3 is never read.
        foreach (int i in new[] { 0, 1, 3 })
            Write("res/Atlas/Sheet" + i + ".json", "{\"frames\": [{\"filename\": \"f" + i + ".png\", \"frame\": {\"x\": 0, \"y\": 0, \"w\": 8, \"h\": 8}}], \"meta\": {\"image\": \"Sheet" + i + ".png\"}}");
        TPFrameManager manager = new TPFrameManager();
        manager.Init();
        WithResourcesIn("res", () => manager.InitByTexturePackerJson("Atlas", "Sheet"));

        List<TPFrameInfo> frames = manager.GetTPFrameInfos("Sheet");
        Assert.Equal(new[] { "f0.png", "f1.png" }, frames.ConvertAll(f => f.filename));
        // The texture path is folder plus sheet name and part number, without an extension.
        Assert.Equal("Atlas/Sheet1", frames[1].texturePath);
    }

    // ---- Scrolling texture

    [Fact]
    public void ScrollTexture_OffsetFollowsTimeTimesSpeedPlusTheCrossedFixedOffsets()
    {
        GameObject go = Make("River");
        Renderer renderer = go.AddComponent<MeshRenderer>();
        AnimationScrollTexture_XY scroll = go.AddComponent<AnimationScrollTexture_XY>();
        scroll.XSpeed = 0.5f;
        scroll.YSpeed = 0.25f;
        scroll.XU = 0.1f;
        scroll.YU = 0.2f;

        EngineLoop.Frame(0.1f);
        Vector2 first = renderer.material.mainTextureOffset;
        // Time.time is wherever the shared loop has reached, so the expected value is built from
        // it, not from 0.1.
        Assert.Equal(-Time.time * 0.5f + 0.2f, first.x, 4);
        Assert.Equal(-Time.time * 0.25f + 0.1f, first.y, 4);
        EngineLoop.Frame(0.2f);
        // 0.2 s more moves x by 0.5 × 0.2 = 0.1 and y by 0.25 × 0.2 = 0.05.
        Assert.Equal(first.x - 0.1f, renderer.material.mainTextureOffset.x, 4);
        Assert.Equal(first.y - 0.05f, renderer.material.mainTextureOffset.y, 4);
    }
}
