/*
 * Builds the quest list UI: Refresh clears the old rows, creates one row per quest with its text,
 * then marks quests whose goals the GameManager counters reach by ticking them and showing the
 * row's third child. Rows in _contents are added in quest order, so a quest's index is also its
 * row's index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestsManager : MonoBehaviour
{
    public static QuestsManager Quests;

    [SerializeField]
    List<GameObject> _contents;

    [SerializeField]
    GameObject _questHandler;
    [SerializeField]
    GameObject _questContent;

    [System.Serializable]
    public class Quest
    {
        public int _type;
        public int _quant;
        public string _do;
        public bool _isCompleted;
    }

    public List<Quest> _allQuests;

    private void Awake()
    {
        if(Quests == null)
        {
            Quests = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        
    }
    public void Refresh()
    {
        // Rows are found by the Rank tag, so the row prefab must carry it for old rows to be
        // removed.
        DestroyAll();
        for(int i = 0; i < _allQuests.Count; i++)
        {
            Gerate(i);
        }
        VerifyQuestions();
        VerifyPts();
    }

    private void Gerate(int _num)
    {
        GameObject row = Instantiate(_questContent);
        // Passing false keeps the prefab's local layout instead of its world position.
        row.transform.SetParent(_questHandler.transform,false);
        Fill(_num, row);
        _contents.Add(row);
    }

    private void Fill(int _num, GameObject item)
    {
        if(_allQuests[_num] != null)
        {
            item.GetComponentsInChildren<Text>()[0].text = _allQuests[_num]._do;
        }
        else
        {
            Debug.LogWarning("Item Null em Fill");
        }
    }

    public void DestroyAll()
    {
        if(_contents != null)
        {
            foreach(var rankObj in GameObject.FindGameObjectsWithTag("Rank"))
            {
                Destroy(rankObj);
            }
            _contents.Clear();
        }
    }

    public void VerifyQuestions()
    {
        // Only the first three quests count right answers, and each needs its row built by
        // Refresh.
        for(int i = 0; i < 3; i++)
        {
            if(GameManager.Manager._rightQuest >= _allQuests[i]._quant)
            {
                _allQuests[i]._isCompleted = true;
                _contents[i].transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }
    public void VerifyPts()
    {
        // Quest index 5 compares the total score, so at least six quests are needed.
        if (GameManager.Manager._pts >= _allQuests[5]._quant)
        {
            _allQuests[5]._isCompleted = true;
            _contents[5].transform.GetChild(2).gameObject.SetActive(true);
        }
    }
}
