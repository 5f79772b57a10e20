using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Games2;

public class J46_NorbedorGames
{
    [Fact]
    public void EachGameCountsFindsMovesAndEndsAsItsRulesSay()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("NORBEDOR", Norbedor);
        Assert.True(StartOn(page));

        // spot the words: a found word lowers the count once, its picture fills
        Assert.Equal("Remaining hidden items: 3", Text("SpotWordsText"));
        Press("SpotWordsBegin");
        Assert.True(Active("Word0") && Active("SpotWordsRemaining"));
        Press("Word1");
        Assert.Equal("Remaining hidden items: 2", Text("SpotWordsText"));
        Host.RunSeconds(2.5f);
        Assert.Equal(1f, Find<Image>("WordFill1").fillAmount);
        Assert.Equal("Remaining hidden items: 2", Text("SpotWordsText"));

        // spot the hobbies: a hobby fills in a second, counts once however often it is tapped, and leaves the hints
        Press("HobbiesStart");
        Press("Hobby0");
        Host.RunSeconds(0.5f);
        Press("Hobby0");
        Host.RunSeconds(1.1f);
        Assert.Equal("Remaining Hobby Items: 11", Text("HobbiesText"));
        Press("HobbiesHint");
        float hint = Find<Scrollbar>("HobbiesScrollbar").value;
        Assert.InRange(System.Math.Round(hint * 12), 1, 11);  // an unfound hobby's place

        // give directions: the wrong route B shows the error path; the walker goes through its pivots, turning before the
        // second; the taxi then follows route A, which shows the arrows and no error
        Press("RouteB");
        Host.RunSeconds(1.1f);
        Assert.True(Active("ErrorPath") && !Active("ArrowPoints"));
        Host.RunSeconds(2f);
        Press("GoStraightOn");
        Assert.False(Find<Image>("GoStraightOn").raycastTarget);
        Press("RouteA");
        Host.RunSeconds(1.5f);
        Assert.False(Active("ErrorPath"));
        Host.RunSeconds(1.7f);
        Assert.Equal(Find("Pivot2").transform.localPosition, Find("Walker").transform.localPosition);
        Assert.Equal(90f, Find("Walker").transform.localEulerAngles.z, 1);
        Assert.True(Active("TurnLeft") && Find<Image>("TurnLeft").raycastTarget);
        Assert.Equal(Find("RoutePoint2").transform.position, Find("Taxi").transform.position);
        Assert.Equal(0.4f, Find<Scrollbar>("RouteScrollbar").value, 3);
        Assert.True(Active("ArrowPoints") && Find<Image>("NextStop").raycastTarget);

        // create your own story: a card leads to the next; the ending gathers what was picked
        Assert.True(Active("Card1") && !Active("Card2"));
        Press("Card1Button0");
        Assert.True(Active("Card2") && !Active("Card1"));
        Press("Card2Button0");
        Assert.True(Active("Ending") && !Active("Card2"));
        Assert.Equal("Ben wakes up late.\n\nHe runs to the bus.\n\nHe gets to school on time.", Text("EndingText"));

        // fun at the fair: money per item, a market's time once, refunds, and no buying past the money left
        Assert.Equal("Hours: 3 Hours and 0 Minutes", Text("FairHours"));
        Press("FairStart");
        Press("RidesBuy0");
        Press("RidesBuy1");
        Assert.Equal("Pounds: 20", Text("FairPounds"));
        Assert.Equal("Hours: 2 Hours and 0 Minutes", Text("FairHours"));
        Press("FoodBuy0");
        Assert.Equal("Pounds: 20", Text("FairPounds"));
        Press("RidesReturn0");
        Press("FoodBuy0");
        Assert.Equal("Pounds: 15", Text("FairPounds"));
        Assert.Equal("Hours: 0 Hours and 30 Minutes", Text("FairHours"));
        Press("RidesBuy2");                                     // the rides' time is paid already
        Assert.Equal("Pounds: 10", Text("FairPounds"));
        Assert.Equal("Hours: 0 Hours and 30 Minutes", Text("FairHours"));

        // what did she buy: the clicked item fills and leads the bought strip; all found before time is up wins
        Press("ShoppingStart");
        Assert.True(Active("ShopItem0") && Active("ShoppingTimer"));
        Press("WrongItem");
        Assert.Equal("Wrong", Fx());
        Press("ShopItem1");
        Assert.Equal("Remaining items: 2", Text("ShoppingCount"));
        Assert.Equal("Groceries1", Find<Image>("Bought0").sprite.name);
        Assert.Equal(new Vector2(100, 50), Find<RectTransform>("Bought0").sizeDelta);
        Host.RunSeconds(2.1f);
        Assert.Equal(1f, Find<Image>("ShopItem1").fillAmount);
        Assert.Equal(0f, Find<Image>("ShopItem0").fillAmount);
        Press("ShopItem0");
        Press("ShopItem2");
        Assert.Equal("Groceries0", Find<Image>("Bought1").sprite.name);
        Assert.Equal("Well done! You found all the items<br> Sue bought from the supermarket", Text("CelebrationMessage"));
        Assert.Equal("Victory", Fx());
        Host.RunSeconds(4f);  // past the 5 s countdown
        Assert.StartsWith("Well done! You found", Text("CelebrationMessage"));

        // who's who: a round passes when its seats hold the right names and the seats still to come are empty
        Press("WhoStart");
        Host.RunSeconds(1.5f);
        Assert.Equal("Anna wears glasses.", Text("WhoClue"));
        Press("Button Anna"); Press("WhoSlot0");  // a name tapped, then its seat
        Press("Button Tom"); Press("WhoSlot1");
        Host.RunSeconds(0.3f);
        Assert.Equal(0, Find<NORBEDOR_WhosWho_Manager>("WhosWho").round);
        Press("WhoSlot1"); Press("Button Kate");  // the seat tapped, then another name: Tom goes back
        Host.RunSeconds(1.8f);
        Assert.Equal(1, Find<NORBEDOR_WhosWho_Manager>("WhosWho").round);
        Assert.False(Find<Image>("WhoSlot0").raycastTarget);
        Assert.Equal("Tom and Kate sit next to Anna.", Text("WhoClue"));
        Press("Button Tom"); Press("WhoSlot1");
        Press("SettingsButton"); Host.RunSeconds(0.7f); Press("DragMode"); Press("CloseSettings"); Host.RunSeconds(0.7f);
        Host.Drag(Find("Button Kate"), Host.ScreenPointOf(Find("WhoSlot2")));  // in drag mode, a name dragged to its seat
        Host.RunSeconds(0.3f);
        Assert.Equal("Well done!<br>You found who's who", Text("CelebrationMessage"));

        // what to wear: likes turn green and dislikes red as clothes are worn; dressed for them all wins
        Assert.Equal("striped shirts", Text("Like0"));
        Press("ShirtAndTie");
        Assert.Equal("ShirtAndTie", Find<Image>("TopSlot").sprite.name);
        Assert.Equal(Color.red, Find<TMP_Text>("Dislike0").color);
        Press("Jeans");
        Assert.Equal(new Color(0f, 0.4f, 0.17f, 1f), Find<TMP_Text>("Like1").color);
        Assert.NotEqual("Well done!<br>You chose the right clothes", Text("CelebrationMessage"));
        Press("StripedShirt");
        Assert.NotEqual(Color.red, Find<TMP_Text>("Dislike0").color);
        Assert.Equal("Well done!<br>You chose the right clothes", Text("CelebrationMessage"));
        Assert.True(Active("CelebrationPanel"));
        Assert.Empty(Host.Exceptions);
    }
}
