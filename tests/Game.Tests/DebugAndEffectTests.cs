/*
 * Drives the debug panel, the two number-drawing scripts, push registration and a 3D text label
 * through the engine's frame loop, then checks the state each leaves behind. Every test opens a
 * Scene in a using block so its objects go away when the test ends. The debug tests first sign in
 * and start a new game so the panel has a save to change. Number output is read back by sorting
 * child sprite renderers by x and joining their sprite names.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The scripts that no screen's issue names: the debug panel, the number scripts, push registration.</summary>
public class DebugAndEffectTests
{
    /// <summary>
    /// Four touch points, each 10 units in from a corner; the panel tests hold three or all four of
    /// them at once.
    /// </summary>
    static readonly Vector2 topLeft = new Vector2(10, 710), topRight = new Vector2(1270, 710), bottomRight = new Vector2(1270, 10), bottomLeft = new Vector2(10, 10);

    static DebugModeScript DebugPanel()
    {
        Scene.SignIn().NewGame("SAVE_KEY", "");
        var panel = new GameObject("DebugMode").AddComponent<DebugModeScript>();
        // One frame runs before the panel is handed back, so every test starts from a panel that
        // has been updated once.
        Engine.Run(1);
        return panel;
    }

    [Fact]
    public void FourFingersOnTheFourCornersOpenTheDebugPanelAndThreeDoNot()
    {
        using (new Scene())
        {
            DebugModeScript panel = DebugPanel();
            Engine.Hold(topLeft, topRight, bottomRight);
            // Two frames with only three corners held still leave the panel shut, so waiting
            // longer does not stand in for the fourth finger.
            Engine.Run(2);
            Assert.False(panel.debugMode);
            Engine.Hold(topLeft, topRight, bottomRight, bottomLeft);
            Engine.Run(1);
            Assert.True(panel.debugMode);
            Assert.False(panel.gate1 || panel.gate2 || panel.gate3 || panel.gate4);
        }
    }

    [Fact]
    public void TheDebugPanelsButtonsAndSlidersChangeTheSaveWithinTheirRanges()
    {
        using (new Scene())
        {
            DebugModeScript panel = DebugPanel();
            PlayerData save = GameLoader.instance.saveData;
            Engine.Hold(topLeft, topRight, bottomRight, bottomLeft);
            Engine.Run(1);
            GUI.clicked = "+";          // coins
            Engine.Run(2);
            Assert.Equal(1100, save.Coin);
            GUI.clicked = "-#1";        // T coins
            Engine.Run(1);
            Assert.Equal(0, save.TCoin);
            GUI.slideAt = 3;            // progress, at most the last stage
            GUI.slideTo = 500;
            Engine.Run(1);
            // Asserting maxStage rather than 500 checks that the slider's value is clamped to the
            // last stage.
            Assert.Equal(StageScript.maxStage, save.StageProgress);
            GUI.clicked = "X";
            Engine.Run(1);
            Assert.False(panel.debugMode);
        }
    }

    /// <summary>The digits' sprite names from left to right.</summary>
    static string Shown(GameObject number)
    {
        // Sorting by world x reads the digits left to right, whatever order the children were made
        // in.
        return string.Concat(number.GetComponentsInChildren<SpriteRenderer>().OrderBy(r => r.transform.position.x).Select(r => r.sprite.name));
    }

    [Fact]
    public void NumberScriptsDrawOneSpritePerDigitInOrder()
    {
        using (new Scene())
        {
            // Each sprite is named after its digit, so the joined names spell the number shown.
            Sprite[] digits = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
            var number = new GameObject("number").AddComponent<CreateNumberScript>();
            number.numbers = digits;
            number.interval = new Vector3(1, 0, 0);
            number.alignment = CreateNumberScript.Alignment.Center;
            var time = new GameObject("time").AddComponent<IntForImage_Time>();
            time.numTexture = digits;
            time.spacing = 1;
            Engine.Run(1);
            number.setNumber(305);
            time.value = 7;
            Engine.Run(1);
            Assert.Equal("305", Shown(number.gameObject));
            // Three digits 1 unit apart and centred sit at local x of -1, 0 and 1.
            Assert.Equal(new[] { -1f, 0f, 1f }, number.GetComponentsInChildren<SpriteRenderer>().Select(r => r.transform.localPosition.x));
            // The time script is expected to pad 7 to two digits.
            Assert.Equal("07", Shown(time.gameObject));
        }
    }

    [Fact]
    public void CallPNSRegistersForPushWithTheSignedInOpenId()
    {
        using (new Scene())
        {
            PlayerPrefs.SetString("openId", "p1");
            var pns = new GameObject("PNS").AddComponent<CallPNS>();
            pns.SENDER_ID = "sender";
            Engine.Run(1);
            AndroidJavaObject plugin = AndroidJavaObject.made.Last();
            Assert.EndsWith("AndroidPns", plugin.className);
            Assert.EndsWith("UnityPlayer.currentActivity", ((AndroidJavaObject)plugin.args[0]).className);
            // After the current activity come the sender id, two nulls and the openId read from
            // PlayerPrefs.
            Assert.Equal(new object[] { "sender", null, null, "p1" }, plugin.args.Skip(1).Take(4));
        }
    }

    [Fact]
    public void A3DLabelNarrowerThanOneCharacterStillWrapsItsTextOnePerLine()
    {
        using (new Scene())
        {
            var mesh = new GameObject("label").AddComponent<TextMesh>();
            mesh.fontSize = 1000;
            var label = mesh.gameObject.AddComponent<Text3DLable>();
            // Running on a task with a one-second wait turns a wrap loop that never ends into a
            // failed assert instead of a hung test run.
            Assert.True(Task.Run(() => label.setTextAndWidth("熊熊谷", 6.2f)).Wait(1000), "wrapping never ends");
            // At font size 1000 no character fits in width 6.2, yet each one is still expected on
            // its own line.
            Assert.Equal("熊\n熊\n谷", mesh.text);
        }
    }
}
