/*
 * Singleton kept across scene loads that holds the scores, the chosen quiz type and the
 * right-answer count, and wraps scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Manager;
    [HideInInspector]
    public int _maxPts;
    [HideInInspector]
    public int _rightQuest;
    [HideInInspector]
    public int _questNum;
    public int _pts;

    private void Awake()
    {
       if (Manager == null)
        {
            Manager = this;
            DontDestroyOnLoad(this);
        }
       else
        {
            Destroy(gameObject);
        }
    }

    public void ChangeScene(string _place)
    {
        SceneManager.LoadScene(_place);
    }

    public void SetPts(int _value)
    {
        _pts = _value;
        // This only ever raises the best score: with a best of 12, SetPts(5) sets the score to 5
        // and the best stays 12.
        if (_pts > _maxPts)
        {
            _maxPts = _pts;
        }
    }

}
