/*
 * Each test gets a fresh instance. Its constructor clears the behaviours left by the last test,
 * sends saves to a new temporary folder, and registers builders that keep the labels, panels and
 * slots they create in fields. A test then loads scenes or calls what the buttons call. It checks
 * those fields, the counters on GameManager.Manager and the bytes of the save file. Every test
 * loads Menu first, so its kept managers exist when Main or Quiz starts; Hub does both loads in
 * that order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// The tests build the scenes as their files would, load them as the engine does and call what the
// buttons call. They share the engine's static state, so they run one at a time in this class.
public class CatQuizTests
{
    /// <summary>
    /// These are built anew for each test, so the test that gives _q0 five answers changes only its
    /// own copy.
    /// </summary>
    readonly QnA _q0 = Question("Gatos ronronam?"), _q1 = Question("Gatos enxergam no escuro?");
    readonly VideoClip[] _clips = { new VideoClip(), new VideoClip() };
    Text _ptsTxt, _question, _tipTxtR, _endTxt;
    GameObject _tipR, _tipW, _end, _handler;
    QSlot[] _slots;
    List<string> _fillList;

    public CatQuizTests()
    {
        // FindObjectsOfType also returns the kept managers that a scene load spares. Destroying
        // them here stops a GameManager and its counts from leaking into the next test.
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
            Object.Destroy(b.gameObject);
        // Each test gets a new empty folder, so no save file exists unless the test writes one.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SceneManager.buildSettings["Menu"] = () => { Add<GameManager>(); Add<DataController>(); Add<Menu>(); };
        SceneManager.buildSettings["Main"] = () =>
        {
            Add<SceneController>().Set("_ptsTxt", _ptsTxt = Add<Text>());
            // This is the quest row template. Its third child stays hidden and is the completion
            // mark the quests test reads.
            var row = new GameObject { tag = "Rank", isPrefab = true };
            Add<Text>(row);
            Add<Text>(row);
            Add<Text>(row).gameObject.SetActive(false);
            var quests = Add<QuestsManager>();
            quests.Set("_contents", new List<GameObject>());
            quests.Set("_questHandler", _handler = new GameObject());
            quests.Set("_questContent", row);
            quests._allQuests = new[] { 1, 2, 3, 9, 9, 10 }
                .Select((q, i) => new QuestsManager.Quest { _quant = q, _do = "q" + i }).ToList();
            var video = Add<VideoManager>();
            video.Set("_videoPlayer", Add<VideoPlayer>());
            video.Set("_videos", _clips);
        };
        SceneManager.buildSettings["Quiz"] = () =>
        {
            var all = Add<ManageAllQuestions>();
            all._questions = new List<QnA> { _q0 };
            all._questions1 = new List<QnA> { _q1 };
            // The fifth slot is hidden: it draws no answer.
            _slots = Enumerable.Range(0, 5).Select(i => Add<QSlot>()).ToArray();
            foreach (var slot in _slots)
                Add<Text>(slot.gameObject);
            _slots[4].gameObject.SetActive(false);
            _tipR = new GameObject();
            _tipW = new GameObject();
            _end = new GameObject();
            var questions = Add<QuestionsManager>();
            questions.Set("_fillList", _fillList = new List<string>());
            questions.Set("_question", _question = Add<Text>());
            questions.Set("_tipTxtR", _tipTxtR = Add<Text>(_tipR));
            questions.Set("_tipTxtW", Add<Text>(_tipW));
            questions.Set("_ptsTxt", _endTxt = Add<Text>(_end));
            questions.Set("_tipR", _tipR);
            questions.Set("_tipW", _tipW);
            questions.Set("_end", _end);
            questions.Set("_img", Add<Image>());
            questions.Set("_slots", _slots);
            foreach (var panel in new[] { _tipR, _tipW, _end })
                panel.SetActive(false);
        };
    }

    static T Add<T>(GameObject parent = null) where T : Component, new()
    {
        var g = new GameObject(typeof(T).Name);
        g.transform.SetParent(parent?.transform, false);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Right ID 2 makes "c" the right answer, which Answer relies on to tell right slots from wrong
    /// ones.
    /// </summary>
    static QnA Question(string text)
    {
        var q = ScriptableObject.CreateInstance<QnA>();
        q._question = text;
        q._tip = "Dica: " + text;
        q._img = new Sprite();
        q._answers = new[] { "a", "b", "c", "d" };
        q._rightID = 2;
        return q;
    }

    static string SaveFile => Path.Combine(Application.persistentDataPath, "CatQuizDataBin.dat");

    static void Hub()
    {
        SceneManager.LoadScene("Menu");
        SceneManager.LoadScene("Main");
    }

    // Clicks the slot that shows the right answer, or one that shows a wrong one.
    void Answer(bool right) =>
        _slots.First(s => (s.GetComponentInChildren<Text>().text == "c") == right).Verify();

    [Fact]
    public void MenuAndHubChangeSceneThroughGameManager()
    {
        SceneManager.LoadScene("Menu");
        Object.FindObjectsOfType<Menu>()[0].Play("Main");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        SceneController.Controll.ChangeScene("Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // The kept managers stay one each when the menu loads again.
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<DataController>());
    }

    [Fact]
    public void HubShowsSavedPointsAndPlayStartsThatQuiz()
    {
        // Writes two 32-bit ints in the platform byte order: points 42, then best 50. The hub is
        // expected to show the points padded to four digits.
        File.WriteAllBytes(SaveFile, System.BitConverter.GetBytes(42).Concat(System.BitConverter.GetBytes(50)).ToArray());
        Hub();
        Assert.Equal("0042", _ptsTxt.text);
        // Type 0 is the default, taken by the quiz tests; type 1 plays _questions1.
        SceneController.Controll.Play(1);
        Assert.Equal("Quiz", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.Manager._questNum);
        Assert.Equal(_q1._question, _question.text);
    }

    [Fact]
    public void QuizRoundScoresAndEndsWhenThePoolIsEmpty()
    {
        SceneManager.LoadScene("Menu");
        GameManager.Manager._maxPts = 2;
        SceneManager.LoadScene("Quiz");
        Assert.Equal(_q0._tip, _tipTxtR.text);
        Assert.Same(_q0._img, Object.FindObjectsOfType<Image>()[0].sprite);
        // The texts are sorted so the check does not depend on which slot shows which answer;
        // Take(4) leaves out the hidden fifth slot.
        Assert.Equal(new[] { "a", "b", "c", "d" }, _slots.Take(4).Select(s => s.GetComponentInChildren<Text>().text).Order());

        // A wrong answer costs 2 points, but never below 0, and puts the question back.
        Answer(false);
        Assert.True(_tipW.activeSelf);
        // Draws again; the wrong answer put _q0 back, so it is asked once more.
        QuestionsManager.Questions.Refresh();
        Answer(true);
        Assert.True(_tipR.activeSelf);
        Assert.Equal(1, GameManager.Manager._rightQuest);
        Assert.False(_end.activeSelf);

        // The pool is now empty, so the round must end. The test expects 3 points: the wrong
        // answer left 0, and the right one brought 3. Since 3 beats the preset best of 2, the best
        // becomes 3.
        QuestionsManager.Questions.Refresh();
        Assert.True(_end.activeSelf);
        Assert.Equal("Pontuação: 003", _endTxt.text);
        Assert.Equal(3, GameManager.Manager._maxPts);

        QuestionsManager.Questions.End("Main");
        Assert.Equal("0003", _ptsTxt.text);
        // Two little-endian 32-bit ints: points 3, then best 3.
        Assert.Equal(new byte[] { 3, 0, 0, 0, 3, 0, 0, 0 }, File.ReadAllBytes(SaveFile));
    }

    [Fact]
    public void ThirdWrongAnswerEndsTheRoundAndKeepsTheBest()
    {
        SceneManager.LoadScene("Menu");
        GameManager.Manager._maxPts = 5;
        _q0._answers = new[] { "a", "b", "c", "d", "e" };
        SceneManager.LoadScene("Quiz");
        // Each pass answers wrong and draws again. The end panel must stay hidden until the third
        // wrong answer, after which points are 0 and the preset best of 5 is kept.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(_end.activeSelf);
            Answer(false);
            QuestionsManager.Questions.Refresh();
        }
        Assert.Equal("Pontuação: 000", _endTxt.text);
        Assert.Equal(5, GameManager.Manager._maxPts);
        // Four slots leave one answer over; each question drops the last one's leftovers.
        Assert.Single(_fillList);
    }

    [Fact]
    public void SaveWritesPointsThenBestAndLoadIgnoresOtherLengths()
    {
        SceneManager.LoadScene("Menu");
        GameManager.Manager._pts = 4;
        GameManager.Manager._maxPts = 9;
        // Expects points 4, then best 9, as two little-endian 32-bit ints.
        DataController.Controll.SaveData();
        Assert.Equal(new byte[] { 4, 0, 0, 0, 9, 0, 0, 0 }, File.ReadAllBytes(SaveFile));

        GameManager.Manager._pts = 0;
        DataController.Controll.LoadData();
        Assert.Equal(4, GameManager.Manager._pts);

        // Twelve bytes does not match the eight-byte layout, so loading must leave both values as
        // they were.
        File.WriteAllBytes(SaveFile, new byte[12]);
        DataController.Controll.LoadData();
        Assert.Equal(4, GameManager.Manager._pts);
        Assert.Equal(9, GameManager.Manager._maxPts);
    }

    [Fact]
    public void QuestsRefreshMarksCompletedQuestsWithoutDuplicateRows()
    {
        SceneManager.LoadScene("Menu");
        GameManager.Manager._rightQuest = 2;
        GameManager.Manager._pts = 10;
        SceneManager.LoadScene("Main");
        // Refreshing twice checks that the second call adds no rows: six quests must give exactly
        // six children under the handler.
        QuestsManager.Quests.Refresh();
        QuestsManager.Quests.Refresh();
        // The prefab row itself is never active, so only the rows placed under the handler match
        // the tag.
        var rows = GameObject.FindGameObjectsWithTag("Rank");
        Assert.Equal(6, _handler.transform.childCount);
        Assert.Equal(new[] { "q0", "q1", "q2", "q3", "q4", "q5" }, rows.Select(r => r.GetComponentInChildren<Text>().text));
        // With 2 right answers and 10 points, goals 1 and 2 are met, 3 is not, and q3 and q4 stay
        // unmet. The points goal of 10 is met.
        Assert.Equal(new[] { true, true, false, false, false, true }, rows.Select(r => r.transform.GetChild(2).gameObject.activeSelf));
    }

    [Fact]
    public void PlayVideoPlaysThatClip()
    {
        // Loads Menu and then Main; clip index 1 must end up on the player, and the player must be
        // started.
        Hub();
        Object.FindObjectsOfType<VideoManager>()[0].PlayVideo(1);
        var player = Object.FindObjectsOfType<VideoPlayer>()[0];
        Assert.Same(_clips[1], player.clip);
        Assert.True(player.isPlaying);
    }
}
