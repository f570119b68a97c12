using System.Linq;
using UnityEngine;
using Xunit;

public class TryTests : GameTest
{
    [Fact]
    public void M1_StartUp()
    {
        Start();
        Assert.True(GoogleAnalytics.IsTracking);
        Assert.True(Find<Advertis>().interstitialLoaded);
        Wait(0.5f);
        Assert.False(Showing("Logo"));
        Wait(3f);
        Assert.True(Showing("Logo"));
        Assert.True(Showing("Play"));
        NoErrors();
    }

    [Fact]
    public void G3_HitFruit()
    {
        PlayRound();
        int hits = 0;
        for (int i = 0; i < 20 && hits == 0; i++)
        {
            Wait(0.7f);
            Fruit target = FlyingFruit().FirstOrDefault(f => f.transform.position.y > -300 && f.transform.position.x > -200);
            if (target == null) continue;
            Shoot(AngleTo(target));
            Wait(0.6f);
            hits = PlayerData._currentSessionScore / 50;
        }
        Assert.True(hits > 0);
        NoErrors();
    }
}
