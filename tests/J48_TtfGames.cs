using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Games2;

public class J48_TtfGames
{
    [Fact]
    public void EachGameRevealsCountsAndEndsAsItsRulesSay()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("TTF", Ttf);
        Assert.True(StartOn(page));

        // countdown: whole seconds down to 00:00
        Press("CountdownStart");
        Host.RunSeconds(0.5f);
        Assert.Equal("Time : 00:02", Text("CountdownText"));
        Host.RunSeconds(2.6f);
        Assert.Equal("Time : 00:00", Text("CountdownText"));
        Assert.False(Find<TTF_CountdownTimer>("Countdown").isCounting);

        // airport maze: a wrong answer costs 5 s; each checkpoint takes its answer, then its direction
        Assert.Equal("Checkpoint 1", Text("AirportQuestion"));
        Press("AirportStart");
        Assert.Equal("Time : 4:00", Text("AirportTime"));
        Press("Answer0");
        Assert.Equal("Wrong", Fx());
        Host.RunSeconds(1.05f);
        Assert.Equal("Time : 3:54", Text("AirportTime"));
        int[] answers = { 3, 4, 0, 2, 1 }, arrows = { 1, 2, 0, 1, 2 };
        const string boarded = "Great job! You boarded your flight to Paris!";
        for (int i = 0; i < 5; i++)
        {
            Press("Answer" + answers[i]);
            Assert.True(Active("CheckpointTick" + i) && Active("Arrows" + i));
            if (i == 4) Assert.True(Host.RunUntil(() => Text("AirportTime") == "Time : 0:02", 240f));  // the last direction still to give: no win yet
            Assert.NotEqual(boarded, Text("CelebrationMessage"));
            Press("Arrow" + i + "_" + arrows[i]);
            Host.RunSeconds(0.6f);
            if (i < 4) Assert.Equal("Checkpoint " + (i + 2), Text("AirportQuestion"));
        }
        Assert.True(Host.RunUntil(() => Text("CelebrationMessage") != "", 3f));  // the plane flies off, then the win; the clock stopped
        Assert.Equal(boarded, Text("CelebrationMessage"));
        Assert.Equal("Victory", Fx());
        Scenes.UIObjects.fxSource.Stop();
        Assert.False(Host.RunUntil(() => Scenes.UIObjects.fxSource.isPlaying, 6f));  // the victory sound plays once
        Assert.False(Find<Button>("Answer3").interactable);

        // decode the mess: every clue opens the second part; the thieves' photo catches them and stops the clock
        Press("DecodeStart");
        Assert.True(Active("DecodeClues"));
        for (int i = 0; i < 3; i++) Press("ClueButton" + i);
        Assert.True(Active("Clue2") && Active("SecondPart"));
        Assert.Equal(new Vector2(1920, 2744), Find<RectTransform>("DecodeContent").sizeDelta);
        Press("SuspectWrong");
        Host.Frame();
        Assert.False(Active("ThievesCaught"));
        Press("SuspectRight");
        Host.Frame();
        Assert.True(Active("ThievesCaught"));
        string stopped = Text("DecodeTime");
        Host.RunSeconds(2f);
        Assert.Equal(stopped, Text("DecodeTime"));

        // rescue Zoe: the first choice is the wrong way and is locked; the right one leads on to the end
        Press("ZoeBegin");
        Press("ZoeStartHere");
        Assert.True(Active("ZoeMobiles") && Active("ZoeHintsPanel"));
        Press("ZoeHints");
        Assert.Equal("Go past the bank.", Text("ZoeHint"));
        Assert.False(Find<Image>("Stage0Choice1").raycastTarget);  // the choices open 5 s after the start
        Host.RunSeconds(5.1f);
        Press("Stage0Choice0");
        Assert.Equal("That is the wrong way.", Text("ZoeFeedback"));
        Assert.False(Find<Image>("Stage0Choice0").raycastTarget || Active("ZoeNext"));
        Press("Stage0Choice1");
        Host.RunSeconds(0.6f);
        Assert.Equal(Find("Stage0Place1").transform.localPosition, Find("ZoePerson").transform.localPosition);
        Assert.True(Active("ZoeNext"));
        Press("ZoeNext");
        Assert.True(Active("ZoePhone1") && !Active("ZoePhone0"));
        Press("Stage1Choice1");
        Press("ZoeNext");                                     // the last stage done within 5 s of its start
        Assert.True(Active("ZoeEnd"));
        Host.RunSeconds(5f);
        Assert.Empty(Host.Exceptions);

        // spot the hidden items and close clues
        Press("HiddenItem1");
        Assert.True(Active("ItemIconTick1") && !Active("ItemIconTick0"));
        Assert.False(Find<Button>("HiddenItem1").interactable);
        Press("OpenSuspects");
        Assert.True(Active("CloseSuspect1") && !Active("CloseCluesPanel"));

        // safety first: the dangers, then the kit items, then the celebration
        Press("SafetyStart");
        Assert.True(Active("FindTheDangers") && Active("DangerCounter"));
        Press("Danger0");
        Press("Danger0");
        Assert.Equal("Dangers Remaining: 1", Text("DangerCount"));
        Press("Danger1");
        Assert.True(Active("KitCounter") && Active("NowFindTheItems"));
        Press("Kit0");
        Assert.Equal("Kit Items Remaining: 1", Text("KitCount"));
        Press("Kit1");
        Assert.Equal("", Text("CelebrationMessage"));
        Assert.Equal("Victory", Fx());

        // whodunnit: suspects can be picked once every camera log is read; only the culprit wins
        Press("WhodunnitStart");
        Assert.False(Find<Image>("Suspect0").raycastTarget);
        Press("CameraLogButton1");
        Press("CameraLogButton2");
        Assert.True(Find<Image>("Suspect0").raycastTarget);
        Assert.StartsWith("All camera logs have been reviewed", Text("WhodunnitGuide"));
        Press("Suspect0");
        Assert.Equal("Wrong", Fx());
        Press("Suspect1");
        Assert.Equal("Well done", Text("CelebrationMessage"));

        // Mrs Magpie: one clue open at a time; all read shows the suspects; the third is guilty
        Press("MagpieStart");
        Press("PinBlue0");
        Press("PinBlue1");
        Assert.True(Active("BlueClue1") && !Active("BlueClue0"));
        Press("PinBlue1");
        Assert.Equal("Read all the clues. Clues read 2 / 3", Text("MagpieClueText"));
        Assert.False(Active("Guilty0"));
        Press("PinRed0");
        Assert.True(Active("Guilty0") && Active("WhoDidIt"));
        Press("Guilty0");
        Assert.False(Active("MagpieParticles"));
        Press("Guilty2");
        Assert.True(Active("MagpieParticles"));

        // let's play: a card shows its picture and name; cards of one group exclude each other
        Press("PlayCard0");
        Press("PlayCard1");
        Press("PlayCard2");
        Assert.True(!Active("Picked0") && Active("Picked1") && Active("Picked2"));
        Assert.Equal("a green bike", Text("PlaySelection"));
        Press("PlayCard2");
        Assert.False(Active("Picked2"));

        // kooky corner races: each racer speaks; once all have, where the ring is can be asked
        Press("Racer0");
        Assert.Equal("I was at the cake stall.", Text("Bubble0"));
        Assert.True(Active("RacerPicture0") && !Find<RawImage>("Racer1").raycastTarget);
        Press("RacerClose0");
        Assert.True(Active("Racer0") && Find<RawImage>("Racer1").raycastTarget && !Active("WhereIsTheRing0"));
        Press("Racer1");
        Assert.True(Active("WhereIsTheRing0"));
        Press("WhereIsTheRing1");
        Assert.Equal("Hannah's ring is on the trophy.", Text("KookyAnswer"));
        Press("Schedule0");
        Assert.True(Active("ScheduleTime0"));
        // fight the villain: browse the villains; the map slides to the round's point; the villain on the map takes the matching item
        Assert.Equal("Dr Frost", Text("VillainTitle"));
        Press("VillainNext");
        Assert.Equal("Mr Mud", Text("VillainTitle"));
        Assert.Equal(2, Find<SAButton>("VillainSampleAnswer").ID);
        Press("VillainStart");
        Host.RunSeconds(3.7f);
        Assert.True(Active("VillainCart") && Active("Path0"));
        Assert.Equal(Find("VillainAnchor").transform.position, Find("MapPoint0").transform.position);
        Press("VillainCheck");
        Assert.Equal("Cross", Find<RawImage>("VillainCheck").texture.name);
        Press("VillainPrevious");
        Press("VillainCheck");
        Assert.True(Active("VillainItems") && Active("FrostCaught") && Active("VillainOpened0") && !Active("VillainNext"));
        Press("ItemX");
        Assert.Equal("Wrong", Fx());
        Press("ItemRope");
        Assert.False(Active("ItemRopeShown"));
        Press("ItemNet");
        Assert.True(Active("ItemNetShown") && !Active("VillainItems") && Active("VillainCelebration"));
        Assert.Empty(Host.Exceptions);
    }
}
