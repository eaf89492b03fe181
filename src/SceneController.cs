/*
 * Main menu controller: on start it loads the saved scores into GameManager and shows the score,
 * and Play stores the quiz type before loading the Quiz scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public static SceneController Controll;

    [SerializeField]
    Text _ptsTxt;

    private void Start()
    {
        Controll = this;
        DataController.Controll.LoadData();
        MainHUD();
    }


    public void ChangeScene(string _place)
    {
        GameManager.Manager.ChangeScene(_place);
    }

    public void Play(int _type)
    {
        GameManager.Manager._questNum = _type;
        GameManager.Manager.ChangeScene("Quiz");
         
       
    }

    public void MainHUD()
    {
        // The score is padded to four digits, so 45 shows as 0045.
        _ptsTxt.text = GameManager.Manager._pts.ToString("0000");
    }
}
