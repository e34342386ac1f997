using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsMenuWithItsMusicAtTheSavedVolume()
    {
        Play.Fresh();
        Assert.Equal("scene Menu", Example.Show().Split('\n')[0]);
        AudioPoint music = Game.Get<AudioSystem>().GetMusicPoint();
        Assert.True(music.isPlaying);
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.Equal(Data.music, music.volume);
    }
}
