// The scenes of the build list: the objects each holds at load, their components, the inspector values that logic reads and the
// references between them. Unassigned inspector references get blank placeholders from the engine stand-in, named after the field.
using UnityEngine;
using UnityEngine.UI;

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
                Add<Loading>("Loading");
                var menu = Add<MenuController>("MenuController");
                Button("Login", menu.transform, menu.LoginClick);
                break;
            case "Register":
                var login = Add<LoginManager>("LoginManager");
                login.loadingFromCloud = Object("Loading from cloud", login.transform);
                Button("Load", login.loadingFromCloud.transform, login.LoadDataFromCloud);
                Button("No", login.loadingFromCloud.transform, login.HideLoadingFromCloudPanel);
                login.loadingFromCloud.SetActive(false);
                break;
            case "Game":
                Game.Build();
                break;
        }
    }

    // A button the scene wires to a method, as the inspector does.
    public static GameObject Button(string name, Transform parent, params UnityEngine.Events.UnityAction[] onClick)
    {
        var button = Add<Button>(name, parent);
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button.gameObject;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component => Object(name, parent).AddComponent<T>();

    // A new object, or the last of a path "a/b/c" of objects, made where missing.
    public static GameObject Object(string path, Transform parent = null)
    {
        GameObject go = null;
        foreach (var name in path.Split('/'))
        {
            var existing = parent == null ? null : parent.Find(name);
            go = existing != null && name != path ? existing.gameObject : new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            parent = go.transform;
        }
        return go;
    }
}
