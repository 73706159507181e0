using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the stand-in's state is static, so the tests run one after another.
public class GameTests
{
    static AudioSource Source(string name) => Engine.objects.Find(o => o.name == name).GetComponent<AudioSource>();

    [Fact]
    public void J10_the_menu_starts_the_game_returns_to_the_menu_and_quits()
    {
        Assert.Equal("scene 0 | playing: musicaMenu", Play.Start());
        var menuMusic = Source("musicaMenu");
        Play.Command("play");
        Assert.Equal(1, SceneManager.current);
        var ingame = Source("musicaIngame");
        Assert.True(ingame.isPlaying);
        Assert.False(menuMusic.isPlaying);
        Play.Command("menu");
        Assert.Equal(0, SceneManager.current);
        Assert.False(ingame.isPlaying);
        Assert.True(Source("musicaMenu").isPlaying);
        Assert.False(Play.Command("quit"));
    }
}
