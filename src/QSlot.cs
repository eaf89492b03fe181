/*
 * Answer button: Fill shows an answer text, and Verify sends that stored answer to the quiz's
 * QuestionsManager for checking.
 */
using UnityEngine;
using UnityEngine.UI;

public class QSlot : MonoBehaviour
{
    [SerializeField]
    Text _txt;
    [SerializeField]
    string _answer;

    private void Start()
    {
        _txt = GetComponentInChildren<Text>();
    }

    public void Fill(string _aswr)
    {
        _answer = _aswr;
        _txt.text = _answer;
    }

    public void Verify()
    {
        
        QuestionsManager.Questions.Verify(_answer);
    }
}
