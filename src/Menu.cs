/*
 * Button handler that loads the named scene through the GameManager singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void Play(string _place)
    {
        GameManager.Manager.ChangeScene(_place);
    }
}
