// The host's part, and no more: what Unity does at launch. It creates the object that starts the
// game (GameManager, in the Splash scene), runs the frame loop and prints the log. The Login form
// is not written: given a user name and password, it sends CS_LOGIN as that form would.
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        GameManager game = GameManager.Instance;
        Loop.RunUntil(() => game.currentScene != EScene.Splash, 10);
        if (game.currentScene == EScene.Login && args.Length >= 2)
        {
            ConnectionManager.Instance.Send(new CSLogin { username = args[0], password = args[1] });
            Loop.RunUntil(() => game.currentScene == EScene.Home, 10);
        }
        Debug.Log("Scene: " + game.currentScene + (game.me != null ? ", " + game.me.name + " with " + game.me.coin + " BIT" : ""));
        return game.currentScene == EScene.Splash ? 1 : 0;
    }
}
