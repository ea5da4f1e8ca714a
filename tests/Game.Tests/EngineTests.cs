/*
 * Covers the tap path into buttons, the two AES string coders and the file serializer. Button
 * tests put tappable objects in a Scene and run a frame so they settle. They then tap and run
 * three frames before checking counts. The cipher tests round-trip text through both coders and
 * compare their outputs, and the serializer test writes and reads one temp file, including after
 * failed calls.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ButtonTests
{
    /// <summary>
    /// Counts touchUpButton calls so a test can see how many taps reached the handler.
    /// </summary>
    class CountingButton : RSButton2D
    {
        public int ups;
        public override void touchUpButton() { ups++; }
    }

    [Fact]
    public void TapOnRSButton2DReachesTouchUpButton()
    {
        using (new Scene())
        {
            var button = Scene.Tappable("button", 3, 2).AddComponent<CountingButton>();
            var other = Scene.Tappable("other", 8, 2).AddComponent<CountingButton>();
            Engine.Run(1);
            Engine.Tap(button.gameObject);
            Engine.Run(3);
            Assert.Equal(1, button.ups);
            // The untouched button at another position must see no tap, so a tap reaches only the
            // object hit.
            Assert.Equal(0, other.ups);
        }
    }

    [Fact]
    public void DisabledRSButton2DTakesNoTap()
    {
        using (new Scene())
        {
            var button = Scene.Tappable("button", 0, 0).AddComponent<CountingButton>();
            Engine.Run(1);
            // The button is disabled after the first frame, so it has already been set up when it
            // is turned off.
            button.isEnabled = false;
            Engine.Tap(button.gameObject);
            Engine.Run(3);
            Assert.Equal(0, button.ups);
        }
    }

    [Fact]
    public void RetryButtonRunsItsActionAndDestroysTheAlert()
    {
        using (new Scene())
        {
            var alert = new GameObject("retryAlert");
            GameObject retry = Scene.Tappable("retry", 1, 1);
            retry.transform.SetParent(alert.transform);
            int runs = 0;
            retry.AddComponent<RetryButtonScript>().SetAction(() => runs++);
            Engine.Run(1);
            Engine.Tap(retry);
            Engine.Run(3);
            Assert.Equal(1, runs);
            // Unity's overloaded equality makes a destroyed object compare equal to null, so this
            // checks that the parent alert was destroyed and not just hidden.
            Assert.True(alert == null);
            Assert.Null(GameObject.Find("retryAlert"));
        }
    }
}

public class CipherTests
{
    [Theory]
    [InlineData("LOGIN_AES_KEY", "hello, 世界")]            // key padded to 16
    [InlineData("AES_KEY_PLACEHOLDER", "")]                  // padded to 24
    [InlineData("A_KEY_OF_TWENTY_SIX_CHARS_", "x")]          // padded to 32
    [InlineData("AES_KEY_PLACEHOLDER_THAT_IS_LONGER_THAN_32", "x")] // cut to 32
    public void BothCiphersReadBackWhatTheyWrote(string key, string text)
    {
        Assert.Equal(text, AES256Coder.AES256Decrypt(key, AES256Coder.AES256Encrypt(key, text)));
        Assert.Equal(text, RS_AES.AES_DecryptStringFromString(RS_AES.AES_EncryptStringFromString(text, key), key));
    }

    [Fact]
    public void TheTwoCiphersAreOneAndAWrongKeyFails()
    {
        string sealedText = RS_AES.AES_EncryptStringFromString("1", "GOAL_AES_KEY");
        // Equal outputs require both coders to derive the key and IV the same way, with nothing
        // random per call.
        Assert.Equal(sealedText, AES256Coder.AES256Encrypt("GOAL_AES_KEY", "1"));
        Assert.Equal("1", AES256Coder.AES256Decrypt("GOAL_AES_KEY", sealedText));
        // Any exception type passes for the wrong key; the test does not pin which one.
        Assert.ThrowsAny<System.Exception>(() => AES256Coder.AES256Decrypt("FRIEND_AES_KEY", sealedText));
        // Text that is not Base64 is expected to fail as a FormatException.
        Assert.Throws<System.FormatException>(() => AES256Coder.AES256Decrypt("GOAL_AES_KEY", "not base64!"));
    }
}

public class SerializerTests
{
    [Fact]
    public void EasySerializerReadsBackAnObjectButNotItsNonSerializedField()
    {
        string file = Path.GetTempFileName();
        EasySerializer.SerializeObjectToFile(new ExampleObjectSerializableAttribute { m_text_1 = "a", m_text_2 = "b", m_text_3 = "c" }, file);
        var back = (ExampleObjectSerializableAttribute)EasySerializer.DeserializeObjectFromFile(file);
        Assert.Equal("a", back.m_text_1);
        Assert.Equal("b", back.m_text_2);
        // m_text_3 comes back null, so it is not written to the file.
        Assert.Null(back.m_text_3);
        // A missing file gives null rather than an exception.
        Assert.Null(EasySerializer.DeserializeObjectFromFile(file + ".missing"));
        // a failed write or read leaves the file free for the next
        Assert.ThrowsAny<System.Runtime.Serialization.SerializationException>(() => EasySerializer.SerializeObjectToFile(new SerializerTests(), file));
        // The file left behind by the failed write is expected not to read back as an object.
        Assert.ThrowsAny<System.Runtime.Serialization.SerializationException>(() => EasySerializer.DeserializeObjectFromFile(file));
        EasySerializer.SerializeObjectToFile(new ExampleObjectSerializableAttribute { m_text_1 = "d" }, file);
        Assert.Equal("d", ((ExampleObjectSerializableAttribute)EasySerializer.DeserializeObjectFromFile(file)).m_text_1);
        // The temp file from GetTempFileName is removed at the end.
        File.Delete(file);
    }
}
