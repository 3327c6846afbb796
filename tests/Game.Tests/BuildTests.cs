using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void LocalServerKeepsThePlayerAcrossAStart()
    {
        string dir = Start.NewFolder();
        Start.Fresh(dir);
        Engine.Spawn("LocalServer LocalServer");
        LocalServer.Instance.SetModel("User", new User { Note = 1234, HighScore = 777, role = 101, name = "amy" });
        Application.Quit();

        Start.Fresh(dir);
        Engine.Spawn("LocalServer LocalServer");
        User u = LocalServer.Instance.GetModel<User>("User");
        Assert.Equal(1234, u.Note);
        Assert.Equal(777, u.HighScore);
        Assert.Equal("amy", u.name);
        Assert.Null(LocalServer.Instance.GetModel<User>("Nobody"));
    }
}
