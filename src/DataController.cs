/*
 * Persists the player's current and best score to a binary file in Unity's persistent data path,
 * copying the values from and to the GameManager singleton. One instance survives scene loads, and
 * later duplicates destroy themselves.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
class CatQuizData
{
    public int _cPts;
    public int _cMaxPts;
}

public class DataController : MonoBehaviour
{
    public static DataController Controll;

    static CatQuizData _catData = new CatQuizData();
    string _catQuizDataBin;

    private void Awake()
    {
        if(Controll == null)
        {
            Controll = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
        _catQuizDataBin = Application.persistentDataPath + "/CatQuizDataBin.dat";
    }

    public void SaveData()
    {
        _catData._cMaxPts = GameManager.Manager._maxPts;
        _catData._cPts = GameManager.Manager._pts;
        // FileMode.Create overwrites any previous save. The current score is written before the
        // best score, the same order LoadData reads them back.
        FileStream saveFile = File.Open(_catQuizDataBin, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(saveFile);
        writer.Write(_catData._cPts);
        writer.Write(_catData._cMaxPts);
        writer.Close();
    }

    public void LoadData()
    {
        if(File.Exists(_catQuizDataBin))
        {
            FileStream saveFile = File.Open(_catQuizDataBin, FileMode.Open);
            // Two Int32 values take eight bytes, so a file of any other length is ignored and
            // GameManager keeps its values.
            if (saveFile.Length == 8)
            {
                BinaryReader reader = new BinaryReader(saveFile);
                _catData._cPts = reader.ReadInt32();
                _catData._cMaxPts = reader.ReadInt32();
                GameManager.Manager._maxPts = _catData._cMaxPts;
                GameManager.Manager._pts = _catData._cPts;
            }
            saveFile.Close();
        }
    }
}
