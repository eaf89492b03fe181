/*
 * Runs one quiz round by copying the chosen question set, showing a random question with its
 * answers shuffled onto the slots, scoring each answer, and ending when the questions or lives run
 * out. Refresh and Verify share _tempQuestions and _tempNum, so Verify must follow the Refresh
 * that picked the question. At the end TimeEnd hands the score to GameManager, and End saves it
 * and leaves the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class QuestionsManager : MonoBehaviour
{
    public static QuestionsManager Questions;

    int _pts;
    /// <summary>
    /// The round ends at the third wrong answer.
    /// </summary>
    int _lives = 3;
    [HideInInspector]
    public int _tempNum;
    [HideInInspector]
    public int _draw;

    List<QnA> _tempQuestions;

    [SerializeField]
    string _rightAnswer;

    [SerializeField]
    List<string> _fillList;

    [SerializeField]
    Text _question;
    [SerializeField]
    Text _tipTxtR;
    [SerializeField]
    Text _tipTxtW;
    [SerializeField]
    Text _ptsTxt;
    [SerializeField]
    GameObject _end;
    [SerializeField]
    GameObject _midiaP;
    [SerializeField]
    GameObject _tipR;
    [SerializeField]
    GameObject _tipW;

    [SerializeField]
    Image _img;

    [SerializeField]
    QSlot[] _slots;

    private void Start()
    {
        Questions = this;
        SetQuestions();
        Refresh();
    }

    public void Refresh()
    {
        if(_tempQuestions.Count > 0)
        {
            _tempNum = Random.Range(0, _tempQuestions.Count);
            _question.text = (_tempQuestions[_tempNum]._question);

            _tipTxtR.text = _tempQuestions[_tempNum]._tip;
            _tipTxtW.text = _tempQuestions[_tempNum]._tip;
            _img.sprite = _tempQuestions[_tempNum]._img;

            // The right answer is kept as text, so Verify compares strings rather than slot
            // positions.
            _rightAnswer = _tempQuestions[_tempNum]._answers[_tempQuestions[_tempNum]._rightID];

            _fillList.Clear();
            for(int i = 0; i < _tempQuestions[_tempNum]._answers.Length; i++)
            {
                _fillList.Add(_tempQuestions[_tempNum]._answers[i]);
            }

            for(int i = 0; i < _slots.Length; i ++)
            {
                // Only active slots draw an answer; leftover answers are cleared with the next
                // question.
                if(_slots[i].isActiveAndEnabled)
                {
                    int _ranNum = Random.Range(0, _fillList.Count);
                    
                    _slots[i].Fill(_fillList[_ranNum]);
                    // Removing the drawn answer stops it from being drawn for another slot.
                    _fillList.Remove(_fillList[_ranNum]);
                }
            }
        }
        else
        {
            StartCoroutine(TimeEnd());
        }
        
    }

    public void Verify(string _answer)
    {
        if(_rightAnswer == _answer)
        {
            _pts += 3;
            GameManager.Manager._rightQuest += 1;
            _tipR.SetActive(true);
        }
        else
        {
            _pts -= 2;
            _lives -= 1;
           
            _tipW.SetActive(true);
            // The missed question is appended at the end before the RemoveAt below, so it comes
            // back later in the round; the copy sits past _tempNum and is not the one removed.
            _tempQuestions.Add(_tempQuestions[_tempNum]);

            // The score never goes below zero: 1 point minus 2 gives 0.
            if(_pts < 0)
            {
                _pts = 0;
            }

           if(_lives == 0)
            {
                StartCoroutine(TimeEnd());
            }
        }
        _tempQuestions.RemoveAt(_tempNum);
    }
    public void End(string _place)
    {
        
        DataController.Controll.SaveData();
        GameManager.Manager.ChangeScene(_place);
    }

    private void SetQuestions()
    {
        // Quiz type 0 plays _questions and type 1 plays _questions1.
        if (GameManager.Manager._questNum == 0)
        {
            // A copy is played, so removing questions leaves the shared lists intact for later
            // rounds.
            _tempQuestions = new List<QnA>(ManageAllQuestions.ManageQuestions._questions);
            
        }
        else if (GameManager.Manager._questNum == 1)
        {
            _tempQuestions = new List<QnA>(ManageAllQuestions.ManageQuestions._questions1);
        }

    }
    IEnumerator TimeEnd()
    {
        yield return new WaitForSeconds(0f);
        GameManager.Manager.SetPts(_pts);
        _end.SetActive(true);
        // The score is padded to three digits, so 7 shows as 007.
        _ptsTxt.text = "Pontuação: " + _pts.ToString("000");
    }
}
