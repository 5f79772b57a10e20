/*
 * Checks the name-it voice game from start to finish. With no microphone the start button stays
 * hidden, and adding a device name to the host's list unlocks it. Phrases said through the host
 * are heard only while a listen button is active. Each recognised item lowers NumberOfObjects once
 * and fills its hobby picture, and the last one brings the celebration about two seconds later.
 * Removing the device mid-game and then leaving the page must stop the recogniser.
 */
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Games2;

public class J47_VoiceGames
{
    [Fact]
    public void ItemsNamedIntoTheMicrophoneVanishUntilTheCelebration()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("NameIt", Voice);
        Assert.True(StartOn(page));
        var nameIt = Find<NameItManager>("NameIt");

        Host.RunSeconds(1.1f);
        Assert.Equal("No microphone connected", Text("MicrophoneConnected"));
        Assert.False(Active("NameItStart"));

        Host.MicrophoneDevices.Add("Blue Yeti");
        Host.RunSeconds(1f);
        Assert.Equal("Microphone connected", Text("MicrophoneConnected"));
        Assert.Contains("Blue Yeti", Text("NameItDescription"));
        Host.Click(Find("NameItStart"));
        Assert.True(nameIt.gameStarted && Active("MicButtons"));
        Assert.Equal(0, Host.SayPhrase("guitar"));  // not listening yet

        // the single-use button listens for five seconds while its ring fills
        Host.Click(Find("SingleUse"));
        // This 1.1 s plus the 1.1 s below makes 2.2 s of the five, so the ring should be about
        // 0.44 full, inside the 0.3 to 0.6 range checked.
        Host.RunSeconds(1.1f);
        Assert.Equal(1, Host.SayPhrase("Guitar"));
        Assert.Equal(1, Host.SayPhrase("guitar"));  // heard again, counted once
        Assert.Equal(2, nameIt.NumberOfObjects);
        Host.RunSeconds(1.1f);
        Assert.Equal(1f, Find<Image>("HobbyFill0").fillAmount);
        Assert.Equal("Remaining Hobby Items: 11", Text("HobbiesText"));
        Assert.InRange(Find<Image>("GreenLoad").fillAmount, 0.3f, 0.6f);
        // This takes the listen time to 5.2 s, past its five seconds, so the phrase goes unheard
        // and the ring is empty.
        Host.RunSeconds(3f);
        Assert.Equal(0, Host.SayPhrase("chess"));
        Assert.Equal(0f, Find<Image>("GreenLoad").fillAmount);

        // always on listens until pressed again
        Host.Click(Find("AlwaysOn"));
        Assert.Equal("AlwaysOnGreen", Find<Image>("AlwaysOn").sprite.name);
        Assert.Equal(1, Host.SayPhrase("chess"));
        Host.RunSeconds(6f);
        Assert.Equal(1, Host.SayPhrase("piano"));
        Assert.Equal(0, nameIt.NumberOfObjects);
        Host.RunSeconds(1.9f);
        Assert.False(Active("NameItCelebration"));
        Host.RunSeconds(0.2f);
        Assert.True(Active("NameItCelebration"));
        Assert.Equal("Remaining Hobby Items: 9", Text("HobbiesText"));

        Host.MicrophoneDevices.Clear();
        Host.RunSeconds(1f);
        Assert.True(Active("NoMicInGame"));

        // leaving the page ends the recogniser that was left listening
        Host.Click(Example.Navigation.Button(UIButton.Home));
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Assert.Equal(0, Host.SayPhrase("piano"));
        Assert.Empty(Host.Exceptions);
    }
}
