// The host's part of the engine: builds each scene that the scripts load, by name, with the objects
// that they look up. Art and sound are blank placeholders named for what they stand for.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // One sprite per character from the space on, named by the character it stands for.
    private static readonly Sprite[] letters = Enumerable.Range(' ', 95).Select(c => new Sprite { name = ((char)c).ToString() }).ToArray();

    public static void Register()
    {
        // These names are the keys that Engine.Open and LoadLevel look up; a name with no builder
        // makes the dictionary lookup in Engine.Load throw.
        Engine.scenes["logo"] = Logo;
        Engine.scenes["title"] = Title;
        Engine.scenes["ssel"] = FieldSelect;
        Engine.scenes["game"] = Game;
        Engine.scenes["submit"] = Submit;
        Engine.scenes["ranking"] = Ranking;
        Engine.scenes["manual"] = Manual;
        Engine.scenes["stest"] = SoundTest;
        Engine.scenes["ending"] = Ending;
        // Every character is a copy of this prefab; its scale makes collider radii field pixels.
        GameObject player = new GameObject("Player");
        player.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<CircleCollider2D>();
        Game_PlayerCtrl ctrl = player.AddComponent<Game_PlayerCtrl>();
        // Blanks names these kiuri00 to kiuri20, then 133 yakiu sprites (7 × 19) and ball00 and
        // ball01.
        ctrl.Kiuri_Chr = Blanks("kiuri", 21);
        ctrl.Yakiu_Chr = Blanks("yakiu", 7 * 19);
        ctrl.Ball_Chr = Blanks("ball", 2);
        // Registering takes the prefab out of the scene's objects, so only its copies take part in
        // frames.
        Resources.Add("Prefabs/Player", player);
    }

    private static void Logo()
    {
        Common();
        // The camera sits at x 0.8, so pictures at (0.8, 0) are centred.
        Picture("logo", 0.8f, 0);
        new GameObject("QuickRanking").AddComponent<QuickRanking>();
        new GameObject("RogoTimer").AddComponent<RogoTimer>();
    }

    private static void Title()
    {
        Common();
        new GameObject("Copyright").AddComponent<Text>();
        // The buttons stand in a column at x 0.8, 0.25 apart, from y 0.3 down to -0.7.
        Button("Button_NewGame", 0.8f, 0.3f);
        Button("Button_Continue", 0.8f, 0.05f);
        Button("Button_Ranking", 0.8f, -0.2f);
        Button("Button_Manual", 0.8f, -0.45f);
        Button("Button_STest", 0.8f, -0.7f);
        new GameObject("Title").AddComponent<Title_ButtonCtrl>();
    }

    private static void FieldSelect()
    {
        Common();
        // CharParents start empty and show nothing until a script calls SetText on them.
        Chars("CharParent_SSelNC", 0, 0.8f);
        Chars("CharParent_StageNC", 0.2f, 0.2f);
        Chars("CharParent_StageTrack", 0.7f, 0);
        Button("Button_BPrev", 0.3f, 0);
        Button("Button_BNext", 1.3f, 0);
        Button("Button_BPlay", 0.8f, -0.4f);
        Button("Button_OK", 0.8f, -0.8f);
        new GameObject("SSel").AddComponent<SSel_ButtonCtrl>();
    }

    private static void Game()
    {
        Common();
        // Input comes first in the frame; the masks match the arrow and pause buttons' layers 8-12.
        Game_GetButton input = new GameObject("GetButton").AddComponent<Game_GetButton>();
        // ckLM[i] is 1 << (8 + i), matching the layer that the pad loop below gives pad i; for
        // example, Button_Pause is i = 4, so it has layer 12 and mask 4096.
        input.ckLM = new LayerMask[] { 1 << 8, 1 << 9, 1 << 10, 1 << 11, 1 << 12 };
        GameObject main = new GameObject("BGParent_Main");
        // Blanks gives chip00 to chip31, the 32 patterns that SetChip's chip index can pick from.
        main.AddComponent<BGParent>().BG_Chr = Blanks("chip", 32);
        main.AddComponent<Game_StageInit>();
        main.AddComponent<Game_FinishJudge>();
        main.AddComponent<Game_FieldScrl>();
        new GameObject("PlayerParent").AddComponent<Game_PlayerBorn>();
        string[] hud = { "Floor", "Time", "Score", "Lives" };
        for (int i = 0; i < hud.Length; i++)
        {
            // Each label sits 0.2 above its value, and rows are 0.55 apart; Score (i = 2) puts its
            // label at y -0.05 and its value at y -0.25.
            Chars("CharParent_" + hud[i] + "NC", -1.15f, 1.05f - i * 0.55f);
            Chars("CharParent_" + hud[i], -1.15f, 0.85f - i * 0.55f);
        }
        Chars("CharParent_FloorI", 0.24f, 0);
        string[] pads = { "Button_ArrowUp", "Button_ArrowDown", "Button_ArrowLeft", "Button_ArrowRight", "Button_Pause" };
        // The rows follow the pads order: up and down are 0.3 above and below (2.4, 0), left and
        // right 0.25 to either side, and pause is at the top.
        float[,] at = { { 2.4f, 0.3f }, { 2.4f, -0.3f }, { 2.15f, 0 }, { 2.65f, 0 }, { 2.4f, 0.9f } };
        for (int i = 0; i < pads.Length; i++)
        {
            Button(pads[i], at[i, 0], at[i, 1]).layer = 8 + i;
        }
    }

    private static void Submit()
    {
        Common();
        Chars("CharParent_SScoreNC", 0, 0.8f);
        new GameObject("YourScore").AddComponent<Text>();
        // The name field is what Host's "type" command finds by the name NameSpace.
        new GameObject("NameSpace").AddComponent<InputField>();
        new GameObject("QuickRanking").AddComponent<QuickRanking>();
        Button("Button_OK", 0.8f, -0.8f);
        GameObject submit = new GameObject("Submit");
        submit.AddComponent<Submit_ButtonCtrl>();
        // Both scripts share one object; Host's "send" command calls NSend on the first
        // Submit_NameSend it finds.
        submit.AddComponent<Submit_NameSend>();
    }

    private static void Ranking()
    {
        Common();
        Chars("CharParent_SimpleMNC", 0, 0.8f);
        new GameObject("Game_Ranking").AddComponent<Text>();
        new GameObject("QuickRanking").AddComponent<QuickRanking>();
        new GameObject("Ranking").AddComponent<Ranking_ButtonCtrl>();
    }

    private static void Manual()
    {
        Common();
        Chars("CharParent_SimpleMNC", 0, 0.8f);
        Picture("manual", 0.8f, 0);
        // The manual scene reuses the ranking scene's button script.
        new GameObject("Manual").AddComponent<Ranking_ButtonCtrl>();
    }

    private static void SoundTest()
    {
        Common();
        Chars("CharParent_STestNC", -0.4f, 0.8f);
        Chars("CharParent_BGMNC", -0.4f, 0.3f);
        Chars("CharParent_SENC", -0.4f, -0.2f);
        Chars("CharParent_BGMTrack", 0.7f, 0.3f);
        Chars("CharParent_SETrack", 0.7f, -0.2f);
        // The BGM controls form a row at y 0.3 and the SE controls a row at y -0.2, level with
        // their labels.
        Button("Button_BPrev", 0.3f, 0.3f);
        Button("Button_BNext", 1.3f, 0.3f);
        Button("Button_BPlay", 1.8f, 0.3f);
        Button("Button_SPrev", 0.3f, -0.2f);
        Button("Button_SNext", 1.3f, -0.2f);
        Button("Button_SPlay", 1.8f, -0.2f);
        Button("Button_OK", 0.8f, -0.8f);
        new GameObject("STest").AddComponent<STest_ButtonCtrl>();
    }

    // No script fades the ending in, so it has no fade.
    private static void Ending()
    {
        Common(false);
        Picture("ending", 0.8f, 0);
    }

    // The camera, the fade and, where none came over from the last scene, the sound manager.
    private static void Common(bool fade = true)
    {
        // The MainCamera tag is what Camera.main, used by Host for clicks and touches, looks for.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0.8f, 0, 0);
        camera.AddComponent<Camera>();
        // The check is by name, so a SoundManager kept from the previous scene is reused with
        // whatever it is playing.
        if (GameObject.Find("SoundManager") == null)
        {
            GameObject sound = new GameObject("SoundManager");
            SoundManager manager = sound.AddComponent<SoundManager>();
            manager.bgmSource = sound.AddComponent<AudioSource>();
            manager.seSource = sound.AddComponent<AudioSource>();
            // Clip names are two-digit numbers: bgm00 to bgm15, and se00 to se08.
            manager.bgmtrack = Enumerable.Range(0, 16).Select(i => new AudioClip { name = "bgm" + i.ToString("D2") }).ToArray();
            manager.setrack = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "se" + i.ToString("D2") }).ToArray();
        }
        if (fade)
        {
            // The fade picture covers the screen, and FadeChange sets its alpha.
            Picture("fade", 0.8f, 0).AddComponent<FadeChange>();
        }
    }

    private static Sprite[] Blanks(string what, int count)
    {
        // D2 pads to two digits, so Blanks("ball", 2) gives ball00 and ball01, while index 100 and
        // above gives three digits, as in yakiu132.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = what + i.ToString("D2") }).ToArray();
    }

    private static GameObject Picture(string name, float x, float y)
    {
        GameObject picture = new GameObject(name);
        picture.transform.position = new Vector3(x, y, 0);
        picture.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return picture;
    }

    private static GameObject Button(string tag, float x, float y)
    {
        GameObject button = Picture(tag, x, y);
        // The tag equals the object's name, so one word serves Host's click or touch TAG and
        // Screen's tagged list.
        button.tag = tag;
        button.AddComponent<CircleCollider2D>().radius = 0.1f;
        return button;
    }

    private static void Chars(string name, float x, float y)
    {
        GameObject chars = new GameObject(name);
        chars.transform.position = new Vector3(x, y, 0);
        // All CharParents share this one letters array.
        chars.AddComponent<CharParent>().Char_Chr = letters;
    }
}
