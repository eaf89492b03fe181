/*
 * Asset holding one question, its tip, picture, answer options and the right option's index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "QnA", menuName = "QnA")]

public class QnA : ScriptableObject
{
    public string _question;
    public string _tip;
    public int _rightID;
    public int _tipID;

    public Sprite _img;

    public string[] _answers;
}
