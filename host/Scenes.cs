// The scenes of the build list: the objects each holds at load, their components, the inspector values that logic reads and the
// references between them. Unassigned inspector references get blank placeholders from the engine stand-in, named after the field.
using UnityEngine;

public static class Scenes
{
    public static readonly string[] Names = { "Splash", "Menu", "Register", "Game" };

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Splash":
                Add<Splash>("Splash");
                break;
            case "Menu":
                Add<SingletonManager>("SingletonManager");
                Add<GameLoadingController>("GameLoadingController");
                Add<NoInternetConnection>("NoInternetConnection");
                Add<Loading>("Loading");
                break;
            case "Register":
                Add<LoginManager>("LoginManager");
                break;
            case "Game":
                Game.Build();
                break;
        }
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component => Object(name, parent).AddComponent<T>();

    public static GameObject Object(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
}
