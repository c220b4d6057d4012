/*
 * Exercises the AR calendar's scene scripts: image-target events that switch FSM page states and
 * show or hide target content, behaviours that strip meshes or swap materials only while the AR
 * runtime behaviour on the camera is enabled, the component factory set in Awake, the escape-key
 * exit, multi-language labels and the language service's asset storage, layout prefab cloning, and
 * the console example's input loop. Objects are built in code and moved on with Host.Frame; every
 * test but the console one calls Host.Reset first. Two small MonoBehaviours record what the
 * scripts hand them: an action collecting texts and a probe listing each Awake in a static list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ACCESS.Action;
using ACCESS.FSM;
using ACCESS.MultiLanguage;
using UnityEngine;
using Xunit;

/// <summary>
/// Keeps the first argument of each DoAction as a string, so the texts a label pushes can be
/// compared in order.
/// </summary>
public class CalendarTextAction : AccessActionBase
{
    public List<string> got = new List<string>();
    public override void DoAction(params object[] data) { got.Add((string)data[0]); }
}

public class CalendarLayoutProbe : MonoBehaviour
{
    /// <summary>
    /// Static, so it spans tests; InstantiateLayout_CopiesPrefabAtStart clears it first.
    /// </summary>
    public static List<CalendarLayoutProbe> awoken = new List<CalendarLayoutProbe>();
    void Awake() { awoken.Add(this); }
}

public class CalendarTests
{
    /// <summary>
    /// An image target with the default event handler and one child holding a renderer and a
    /// collider; the child is returned through content.
    /// </summary>
    static TrackableBehaviour Target(string name, out GameObject content)
    {
        var go = new GameObject();
        var trackable = go.AddComponent<ImageTargetBehaviour>();
        // The name picks the page state: a found March target turns on Calendar_March and Title
        // turns on Calendar_Title.
        TrackerHost.SetName(trackable, name);
        go.AddComponent<DefaultTrackableEventHandler>();
        content = new GameObject();
        content.transform.parent = go.transform;
        content.AddComponent<MeshRenderer>();
        content.AddComponent<BoxCollider>();
        return trackable;
    }

    static bool Shown(GameObject content)
    {
        // Shown needs both renderer and collider on, the pair the tracking handler turns on and
        // off.
        return content.GetComponent<Renderer>().enabled && content.GetComponent<Collider>().enabled;
    }

    static GameObject Masked(Material mask, out MeshRenderer renderer)
    {
        var go = new GameObject();
        renderer = go.AddComponent<MeshRenderer>();
        // Three material slots; the string given to Material is its shader name, which the rules
        // test reads back as a, b and c.
        renderer.sharedMaterials = new[] { new Material("a"), new Material("b"), new Material("c") };
        go.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
        return go;
    }

    static StaticLabelHandler Label(MultiLangTagName tag, out CalendarTextAction action)
    {
        var go = new GameObject();
        var label = go.AddComponent<StaticLabelHandler>();
        label.tagName = tag;
        action = go.AddComponent<CalendarTextAction>();
        // The action only runs while Calendar_None is active, so the label test turns that state
        // on before any frame.
        action.fsmStates = new[] { FSMStates.Calendar_None };
        label.actions.Add(action);
        return label;
    }

    [Fact]
    public void Tracking_FoundSetsPageStateAndShowsContent_LostHides()
    {
        Host.Reset();
        GameObject march, title, poster;
        var marchTarget = Target("March", out march);
        var titleTarget = Target("Title", out title);
        var posterTarget = Target("Poster", out poster);
        Host.Frame();

        // TRACKED counts as found.
        TrackerHost.SetStatus(marchTarget, TrackableBehaviour.Status.TRACKED);
        Host.Frame();
        Assert.True(FSMCore.IsActive(FSMStates.Calendar_March));
        Assert.True(Shown(march));
        // Losing the target goes back to Calendar_None and turns off both parts of its content.
        TrackerHost.SetStatus(marchTarget, TrackableBehaviour.Status.NOT_FOUND);
        Host.Frame();
        Assert.True(FSMCore.IsActive(FSMStates.Calendar_None));
        Assert.False(FSMCore.IsActive(FSMStates.Calendar_March));
        Assert.False(march.GetComponent<Renderer>().enabled);
        Assert.False(march.GetComponent<Collider>().enabled);

        // DETECTED also counts as found, and the state switches at once, without a frame.
        TrackerHost.SetStatus(titleTarget, TrackableBehaviour.Status.DETECTED);
        Assert.True(FSMCore.IsActive(FSMStates.Calendar_Title));
        // NOT_FOUND on a target never found still logs a loss; EXTENDED_TRACKED shows Poster but
        // turns on no page state, so Calendar_None stays active.
        TrackerHost.SetStatus(posterTarget, TrackableBehaviour.Status.NOT_FOUND);
        TrackerHost.SetStatus(posterTarget, TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.True(Shown(poster));
        Assert.True(FSMCore.IsActive(FSMStates.Calendar_None));
        // One log line per found or lost, in call order.
        Assert.Equal(new[] { "Log: Trackable March found", "Log: Trackable March lost", "Log: Trackable Title found",
            "Log: Trackable Poster lost", "Log: Trackable Poster found" }, Host.Log);
    }

    [Fact]
    public void TurnOffAndMaskOut_RemoveMeshAndMaskEverySlot_WhileArRuntimeEnabled()
    {
        Host.Reset();
        var arCamera = new GameObject();
        arCamera.AddComponent<Camera>();
        // An enabled AR runtime behaviour on a camera is what lets the turn-off and mask
        // behaviours act, as Rules_DisabledArRuntimeKeepsMeshesAndMaterials shows by disabling it.
        arCamera.AddComponent<QCARBehaviour>();
        var plane = new GameObject();
        plane.AddComponent<MeshFilter>();
        plane.AddComponent<MeshRenderer>();
        plane.AddComponent<TurnOffBehaviour>();
        var word = new GameObject();
        word.AddComponent<MeshRenderer>();
        var text = new GameObject();
        text.name = "Text";
        text.transform.parent = word.transform;
        word.AddComponent<TurnOffWordBehaviour>();
        var mask = new Material("mask");
        MeshRenderer renderer;
        Masked(mask, out renderer);
        Host.Frame();

        Assert.Null(plane.GetComponent<MeshRenderer>());
        Assert.Null(plane.GetComponent<MeshFilter>());
        Assert.Null(word.GetComponent<MeshRenderer>());
        // Unity's == treats a destroyed object as null while the C# reference held here is still
        // set, so Assert.Null would not see the destruction.
        Assert.True(text == null);
        // Every slot now holds the mask material.
        Assert.Equal(new[] { mask, mask, mask }, renderer.sharedMaterials);
    }

    [Fact]
    public void ComponentFactoryStarter_InstallsFactoryInAwake_QcarGetsItsPlayer()
    {
        Host.Reset();
        // Cleared first so the assert proves the starter installed the factory; adding the starter
        // to an active object runs its Awake at once.
        BehaviourComponentFactory.Instance = null;
        var arCamera = new GameObject();
        arCamera.AddComponent<Camera>();
        var qcar = arCamera.AddComponent<QCARBehaviour>();
        arCamera.AddComponent<ComponentFactoryStarterBehaviour>();

        Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
        // The private player field is read by reflection on the base type that declares it.
        var player = typeof(QCARAbstractBehaviour).GetField("mAndroidUnityPlayer", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.IsType<AndroidUnityPlayer>(player.GetValue(qcar));
    }

    [Fact]
    public void ExitApp_EscapeQuits()
    {
        Host.Reset();
        new GameObject().AddComponent<exit_app>();
        Host.Frame();
        // A key other than Escape does not quit.
        Host.Key(KeyCode.Return);
        Host.Frame();
        Assert.False(Host.Quit);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.Quit);
    }

    [Fact]
    public void StaticLabel_GivesTagTextInCurrentLanguage_AtStartAndOnChange()
    {
        Host.Reset();
        // Calendar_None lets the label actions run, and Russian is set before the labels exist, so
        // their first text comes in that language.
        FSMCore.SetActive(FSMStates.Calendar_None, this);
        GameSetting.LanguageBehaviour.ChangeLanguage(SystemLanguage.Russian);
        CalendarTextAction back, none;
        var backLabel = Label(MultiLangTagName.Game_Settings_Back, out back);
        var noneLabel = Label(MultiLangTagName.NONE, out none);
        Host.Frame();
        Assert.Equal(new[] { "Назад" }, back.got);
        // With tag NONE the label gets the tag's name as its text.
        Assert.Equal(new[] { "NONE" }, none.got);

        // A language change reaches a live label at once, without a frame.
        GameSetting.LanguageBehaviour.ChangeLanguage(SystemLanguage.English);
        Assert.Equal(new[] { "Назад", "Back" }, back.got);
        // Destroy takes effect at the end of the frame, so after it no language change reaches the
        // labels and back keeps two texts.
        UnityEngine.Object.Destroy(backLabel.gameObject);
        UnityEngine.Object.Destroy(noneLabel.gameObject);
        Host.Frame();
        GameSetting.LanguageBehaviour.ChangeLanguage(SystemLanguage.Russian);
        Assert.Equal(2, back.got.Count);
    }

    [Fact]
    public void LanguageService_EditsAssetData_ClientProviderRefusesSaving()
    {
        Host.Reset();
        // The provider uses the relative path Assets/Resources, so the test runs in a fresh
        // temporary directory made current.
        string cwd = Directory.GetCurrentDirectory(), dir = Path.Combine(Path.GetTempPath(), "calendar-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources"));
        Directory.SetCurrentDirectory(dir);
        try
        {
            // Creating a provider creates the asset file; a second provider reads it as empty.
            var provider = new LangAssetProvider("Lang");
            Assert.True(File.Exists("Assets/Resources/Lang.asset"));
            Assert.Empty(new LangAssetProvider("Lang").LoadLangData());

            var service = new LanguageService(provider);
            service.AddSupportLanguage(SystemLanguage.Russian);
            // Languages keep the order they were added, so English is index 1 below.
            service.AddSupportLanguage(SystemLanguage.English);
            service.AddNewTag(MultiLangTagName.Game_Settings_Close);
            service.SetTagText(SystemLanguage.English, MultiLangTagName.Game_Settings_Close, "Close");
            // Apply saves through the provider, so a new provider then loads both languages.
            service.Apply();
            Assert.Equal("Close", provider.LoadLangData()[1].textForTags[0].text);
            Assert.Equal(2, new LangAssetProvider("Lang").LoadLangData().Count);
            service.RemoveTag(MultiLangTagName.Game_Settings_Close);
            // A removed tag reads back as its own name; a language no longer supported reads back
            // as an empty string.
            Assert.Equal("Game_Settings_Close", service.GetTagText(SystemLanguage.English, MultiLangTagName.Game_Settings_Close));
            service.RemoveSupportLanguage(SystemLanguage.Russian);
            Assert.Equal(new[] { SystemLanguage.English }, service.SupportLanguages());
            Assert.Equal(string.Empty, service.GetTagText(SystemLanguage.Russian, MultiLangTagName.Game_Settings_Close));
        }
        finally
        {
            // The working directory is restored before deleting, so the temporary directory is no
            // longer current when it is removed.
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(dir, true);
        }

        // The client provider loads the built-in prefab data and cannot be edited: adding a tag
        // and Apply throw NotSupportedException.
        var client = new LanguageService(new LangClientProvider(PrefabLanguageService.prefabName));
        Assert.Equal("Языки", client.GetTagText(SystemLanguage.Russian, MultiLangTagName.Game_Settings_Languages));
        Assert.Throws<NotSupportedException>(() => client.AddNewTag(MultiLangTagName.NONE));
        Assert.Throws<NotSupportedException>(() => client.Apply());
    }

    [Fact]
    public void InstantiateLayout_CopiesPrefabAtStart()
    {
        Host.Reset();
        CalendarLayoutProbe.awoken.Clear();
        var prefab = new GameObject();
        prefab.name = "Layout";
        var panel = new GameObject();
        panel.transform.parent = prefab.transform;
        // The prefab is an active object, so its own probe wakes at once; the copy's probe is the
        // second in the list.
        panel.AddComponent<CalendarLayoutProbe>();
        new GameObject().AddComponent<InstantiateLayout>().layoutPrefab = prefab;
        Host.Frame();
        Host.Frame();

        Assert.Equal(2, CalendarLayoutProbe.awoken.Count);
        Assert.Equal("Layout(Clone)", CalendarLayoutProbe.awoken[1].transform.parent.gameObject.name);
    }

    [Fact]
    public void Example_RunsSampleInput_UntilEscape()
    {
        TextReader input = Console.In;
        TextWriter output = Console.Out, error = Console.Error;
        StringWriter printed = new StringWriter(), errors = new StringWriter();
        // The two unknown lines go to stderr, the blank line prints nothing, and input stops at
        // Escape, so found May is never handled.
        Console.SetIn(new StringReader("27\n999\nfound January\nlost January\n\nfound Title\nlost Title\nEscape\nfound May\n"));
        Console.SetOut(printed);
        Console.SetError(errors);
        try
        {
            Example.Program.Main();
        }
        finally
        {
            // Console streams are restored even if Main throws, so later tests print normally.
            Console.SetIn(input);
            Console.SetOut(output);
            Console.SetError(error);
        }
        Assert.True(Host.Quit);
        // Carriage returns are dropped so the comparison holds with either line ending.
        Assert.Equal("Unknown input: 27\nUnknown input: 999\n", errors.ToString().Replace("\r", ""));
        Assert.Equal("Log: Trackable January found\nLog: Trackable January lost\nLog: Trackable Title found\nLog: Trackable Title lost\n",
            printed.ToString().Replace("\r", ""));
    }

    [Fact]
    public void Rules_DisabledArRuntimeKeepsMeshesAndMaterials()
    {
        Host.Reset();
        var arCamera = new GameObject();
        arCamera.AddComponent<Camera>();
        // The AR runtime behaviour is present but disabled, so neither behaviour below acts.
        arCamera.AddComponent<QCARBehaviour>().enabled = false;
        var plane = new GameObject();
        plane.AddComponent<MeshRenderer>();
        plane.AddComponent<TurnOffBehaviour>();
        MeshRenderer renderer;
        Masked(new Material("mask"), out renderer);
        Host.Frame();
        Assert.NotNull(plane.GetComponent<MeshRenderer>());
        Assert.Equal(new[] { "a", "b", "c" }, Array.ConvertAll(renderer.sharedMaterials, m => m.shader.name));
    }
}
