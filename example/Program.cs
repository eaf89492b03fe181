// Plays the Unity engine's part: builds the scenes as their files would, loads Menu first, turns
// each typed click into the call of the scene's button and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Object = UnityEngine.Object;

// The Quiz builder fills these each time that scene loads, and the input loop reads them. They
// stay null until then, and the loop only touches them while the active scene is Quiz.
QSlot[] slots = null;
GameObject tipR = null, tipW = null;

// SceneManager.LoadScene runs this builder after destroying the old scene's roots that were not
// kept. It sends Start to the behaviours added while the builder ran.
SceneManager.buildSettings["Menu"] = () =>
{
    Add<GameManager>("GameManager");
    Add<DataController>("DataController");
    Add<Menu>("Menu");
    Label("Título", "Quiz dos Gatos");
};
SceneManager.buildSettings["Main"] = () =>
{
    // Set writes the named serialized field through reflection, so the name must match the field
    // exactly. The label is its own root object, so Show prints it as Pontos.
    Add<SceneController>("SceneController").Set("_ptsTxt", Label("Pontos", ""));
    // As a prefab root the row is never active in the hierarchy, so neither Show nor a tag search
    // sees it. Its children are the text at index 0, the icon at 1 and the hidden mark at 2.
    var row = new GameObject("Missão") { tag = "Rank", isPrefab = true };
    Label("Missão", "", row);
    new GameObject("Ícone").transform.SetParent(row.transform, false);
    Label("Concluída", "sim", row).gameObject.SetActive(false);
    var quests = Add<QuestsManager>("QuestsManager");
    quests.Set("_contents", new List<GameObject>());
    quests.Set("_questHandler", new GameObject("Missões"));
    quests.Set("_questContent", row);
    // Quests 0 to 2 count right answers, 5 is the points goal.
    quests._allQuests = new[] { "Acerte 1", "Acerte 3", "Acerte 5", "Veja um vídeo", "Jogue o quiz 2", "Faça 6 pontos" }
        .Select((quest, i) => new QuestsManager.Quest { _do = quest, _quant = new[] { 1, 3, 5, 1, 1, 6 }[i] }).ToList();
    var video = Add<VideoManager>("VideoManager");
    // The player and the audio source sit on the VideoManager's own object. Show reads this
    // player's clip name and playing flag.
    video.Set("_videoPlayer", video.gameObject.AddComponent<VideoPlayer>());
    video.Set("_audioPlayer", video.gameObject.AddComponent<AudioSource>());
    video.Set("_videos", new[] { new VideoClip { name = "gatinho_brincando.mp4" }, new VideoClip { name = "gato_dormindo.mp4" } });
};
SceneManager.buildSettings["Quiz"] = () =>
{
    // As the tests read it, a question's right ID indexes its answers from zero, so 1 in the first
    // question picks Sete.
    var all = Add<ManageAllQuestions>("ManageAllQuestions");
    all._questions = new List<QnA>
    {
        Question("Quantas vidas tem um gato?", "Diz o ditado: sete.", 1, "Uma", "Sete", "Nove", "Doze"),
        Question("Quantas horas um gato dorme?", "Umas quinze por dia.", 2, "Duas", "Seis", "Quinze", "Vinte"),
        Question("O gato contente...", "Ele ronrona.", 0, "ronrona", "late", "pia", "muge"),
    };
    all._questions1 = new List<QnA>
    {
        Question("Qual o maior felino?", "O tigre.", 3, "Leão", "Onça", "Gato", "Tigre"),
        Question("Quantos bigodes tem um gato?", "Uns doze de cada lado.", 0, "24", "4", "10", "100"),
    };
    var question = Label("Pergunta", "");
    // There are four slots, each with a child label named 1 to 4. Typing 3 in Quiz clicks
    // slots['3' - '1'], that is slots[2].
    slots = Enumerable.Range(1, 4).Select(i => Add<QSlot>("Resposta")).ToArray();
    for (int i = 0; i < 4; i++)
        Label((i + 1).ToString(), "", slots[i].gameObject);
    tipR = new GameObject("Acertou");
    tipW = new GameObject("Errou");
    var end = new GameObject("Fim");
    var questions = Add<QuestionsManager>("QuestionsManager");
    questions.Set("_fillList", new List<string>());
    questions.Set("_question", question);
    questions.Set("_img", Add<Image>("Imagem"));
    questions.Set("_tipTxtR", Label("Certo", "", tipR));
    questions.Set("_tipTxtW", Label("Errado", "", tipW));
    questions.Set("_ptsTxt", Label("Fim", "", end));
    questions.Set("_tipR", tipR);
    questions.Set("_tipW", tipW);
    questions.Set("_end", end);
    questions.Set("_slots", slots);
    // The panels are hidden after their labels are wired, and Show skips their labels while they
    // stay hidden.
    tipR.SetActive(false);
    tipW.SetActive(false);
    end.SetActive(false);
};

SceneManager.LoadScene("Menu");
Show();
// Reads commands until the end of input; trimming lets padded input still match a button.
for (string line; (line = Console.ReadLine()) != null;)
{
    string scene = SceneManager.GetActiveScene().name, input = line.Trim();
    // Each case pairs a scene with a command, so a word works only in its own scene. Digits are
    // read by position: "quiz 1" gives input[5] = '1', and '1' - '0' = 1; "video 0" gives input[6]
    // = '0', which is 0.
    Action click = (scene, input) switch
    {
        ("Menu", "play") => () => Object.FindObjectsOfType<Menu>()[0].Play("Main"),
        ("Main", "quiz 0" or "quiz 1") => () => SceneController.Controll.Play(input[5] - '0'),
        ("Main", "quests") => () => QuestsManager.Quests.Refresh(),
        ("Main", "video 0" or "video 1") => () => Object.FindObjectsOfType<VideoManager>()[0].PlayVideo(input[6] - '0'),
        ("Main", "menu") => () => SceneController.Controll.ChangeScene("Menu"),
        ("Quiz", "1" or "2" or "3" or "4") => () => slots[input[0] - '1'].Verify(),
        ("Quiz", "next") => () => { tipR.SetActive(false); tipW.SetActive(false); QuestionsManager.Questions.Refresh(); },
        ("Quiz", "end") => () => QuestionsManager.Questions.End("Main"),
        _ => null,
    };
    // An unknown or out-of-scene command echoes the untrimmed line and skips Show, so the screen
    // stays as it was.
    if (click == null)
    {
        Console.WriteLine($"Não há botão '{line}' na cena {scene}.");
        continue;
    }
    click();
    Show();
}

// Prints the labels of active objects in creation order, kept managers included. Hidden panels and
// the prefab row drop out because only active objects are found.
static void Show()
{
    Console.WriteLine($"== {SceneManager.GetActiveScene().name}");
    foreach (var text in Object.FindObjectsOfType<Text>())
        Console.WriteLine($"  {text.gameObject.name}: {text.text}");
    foreach (var player in Object.FindObjectsOfType<VideoPlayer>())
        Console.WriteLine($"  Vídeo: {(player.clip == null ? "nenhum" : player.clip.name)}{(player.isPlaying ? " (tocando)" : "")}");
}

// AddComponent sends Awake before it returns. Fields set through Set afterwards are therefore
// absent in Awake but present when Start runs at the end of the load. A null parent leaves the
// object a root.
static T Add<T>(string name, GameObject parent = null) where T : Component, new()
{
    var g = new GameObject(name);
    g.transform.SetParent(parent?.transform, false);
    return g.AddComponent<T>();
}

static Text Label(string name, string text, GameObject parent = null)
{
    var label = Add<Text>(name, parent);
    label.text = text;
    return label;
}

static QnA Question(string question, string tip, int rightID, params string[] answers)
{
    var q = ScriptableObject.CreateInstance<QnA>();
    q._question = question;
    q._tip = tip;
    q._rightID = rightID;
    q._answers = answers;
    q._img = new Sprite();
    return q;
}
