using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class LevelTests
{
    [Fact]
    public void G3_a_cooked_main_dish_is_served_and_paid()
    {
        LevelPlay.Start(0, 0);
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Any(c => c.customerID == 0)));
        LevelPlay.Serve(0);
        Assert.True(LevelPlay.Until(() => MainGameController.totalMoneyMade > 0, 2));
        Assert.Empty(Engine.Errors);
    }
}
