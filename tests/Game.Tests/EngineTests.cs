using UnityEngine;
using Xunit;

public class ButtonTests
{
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
            Engine.Run(1);
            Engine.Tap(button.gameObject);
            Engine.Run(3);
            Assert.Equal(1, button.ups);
        }
    }
}
