// The scenes, built in code from the real scripts as the scene files would hold them, and
// registered by name as the build settings would list them.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Level", Level);
        SceneManager.Register("Credits", Credits);
        SceneManager.Register("Mission Select", Common);
    }

    /// <summary>
    /// The objects every scene holds: GameScene, AudioSystem and LoadingUI.
    /// </summary>
    private static void Common()
    {
        Make.Add<GameScene>(Make.Obj("GameScene"), "_gameData", Assets.gameData, "_spacecrafts", new GameObject[0]);

        GameObject audio = Make.Obj("AudioSystem");
        Make.Add<AudioSystem>(audio, "startAmount", 5, "original", Assets.audioPoint,
            "musicParent", Make.Obj("Music", audio).transform, "sfxParent", Make.Obj("SFX", audio).transform);

        GameObject loading = Make.Obj("LoadingUI");
        Animator anim = loading.AddComponent<Animator>();
        anim.SetEvents("Start", "LoadingStart");
        anim.SetEvents("Ended", "LoadingEnded");
        Make.Add<LoadingUI>(loading, "_slider", Make.Image("LoadingBar", loading), "_anim", anim);
    }

    private static void Menu()
    {
        Common();
        GameObject menu = Make.Obj("Menu");
        GameObject title1 = Make.Text("Title1", menu, "SPACE").gameObject;
        GameObject title2 = Make.Text("Title2", menu, "SHOOTER").gameObject;
        ButtonUI play = Make.Button("PlayButton", menu, "Play", "Jugar");
        ButtonUI credits = Make.Button("CreditsButton", menu, "Credits", "Créditos");
        ButtonUI settingsButton = Make.Button("SettingsButton", menu, "Settings", "Ajustes");

        GameObject settings = Make.Obj("Settings", menu, false);
        Make.Label("SettingsTitle", settings, "Settings", "Ajustes");
        Make.Label("MusicLabel", settings, "Music", "Música");
        Make.Label("SfxLabel", settings, "Sound", "Sonido");
        SliderUI music = SliderUI("MusicSlider", settings);
        SliderUI sfx = SliderUI("SfxSlider", settings);
        Settings panel = Make.Add<Settings>(settings, "duration", 0.5f, "_canvasGroup", Make.Group(settings, 0f),
            "_autoFadeIn", true, "_close", Make.Button("SettingsCloseButton", settings, "Close", "Cerrar"),
            "_music", music, "_sfx", sfx,
            "_english", Make.Button("EnglishButton", settings, "English", "Inglés"),
            "_spanish", Make.Button("SpanishButton", settings, "Spanish", "Español"));

        GameObject message = Make.Obj("MenuMessage", menu);
        Make.Label("MenuMessageText", message, "Start from scratch?", "¿Empezar de cero?");
        MenuMessage menuMessage = Make.Add<MenuMessage>(message,
            "_button1", Make.Button("ScratchButton", message, "Yes", "Sí"),
            "_button2", Make.Button("KeepButton", message, "No", "No"));

        Make.Add<Menu>(menu, "_message", menuMessage,
            "_title1", title1.GetComponent<Text>(), "_titleShadow1", title1.AddComponent<Shadow>(),
            "_title2", title2.GetComponent<Text>(), "_titleShadow2", title2.AddComponent<Shadow>(),
            "_button1", play.GetComponent<Image>(), "_buttonShadow1", play.gameObject.AddComponent<Shadow>(),
            "_button2", credits.GetComponent<Image>(), "_buttonShadow2", credits.gameObject.AddComponent<Shadow>(),
            "_playButton", play, "_creditsButton", credits, "_settigs", panel, "_settingsButton", settingsButton);

        GameObject notifications = Make.Obj("Notifications", menu);
        ButtonUI open = Make.Button("NotificationsButton", notifications, "News", "Noticias");
        Image badge = Make.Image("NotificationBadge", notifications);
        Text count = Make.Text("NotificationCount", badge.gameObject);
        GameObject news = Make.Obj("NotificationsPanel", menu, false);
        Make.Add<NotificationsPanel>(news, "duration", 0.5f, "_canvasGroup", Make.Group(news, 0f),
            "_close", Make.Button("NotificationsCloseButton", news, "Close", "Cerrar"));
        News("News1", news, "New ships in the hangar", "https://example.com/news1");
        News("News2", news, "Thanks for playing", "");
        Make.Add<Notifications>(notifications, "_circle", badge, "_text", count, "_button", open,
            "_panel", news.GetComponent<NotificationsPanel>());
    }

    private static SliderUI SliderUI(string name, GameObject parent)
    {
        Slider slider = Make.Slider(name, parent);
        return Make.Add<SliderUI>(slider.gameObject, "_component", slider);
    }

    private static void News(string name, GameObject panel, string text, string link)
    {
        GameObject element = Make.Obj(name, panel);
        Make.Text(name + "Text", element, text);
        Make.Add<NotificationElement>(element, "_notificationName", name, "_newImage", Make.Image(name + "New", element),
            "_button", Make.Button(name + "Button", element), "_link", link);
    }

    private static void Credits()
    {
        Common();
        GameObject go = Make.Obj("Credits");
        Credits credits = Make.Add<Credits>(go, "_text", Make.Text("CreditsText", go), "_textAsset", Assets.credits,
            "_button", Make.Button("BackButton", go, "Back", "Volver"));
        Make.Call(credits, "OnValidate");
    }
}
