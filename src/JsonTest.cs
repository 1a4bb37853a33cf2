using UnityEngine;
using System.Collections.Generic;
using System;

public class JsonTest : MonoBehaviour {

    public string[] savedToJson_String;

    public List<ComboData> comboData = new List<ComboData>();
    public List<ComboData> retrievedData = new List<ComboData>();

	// Use this for initialization
	void Start () {
	    // Indexes 0 to 9 directly, so the list must already hold at least ten entries or this
	    // throws.
	    for(int i = 0; i < 10; i++)
        {
            comboData[i].counts = 1;
            // Names are one-based, so index 0 gets "Combo 1", while comboNumber stays zero-based.
            comboData[i].name = "Combo " + (i+1);
            comboData[i].comboNumber = i;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SaveDataToJson()
    {

        // Sized from the current list, so records removed since the last save are dropped.
        savedToJson_String = new string[comboData.Count];

        //This will take our data and save it to our Json format
        for(int i = 0; i < comboData.Count; i++)
        {
            savedToJson_String[i] = JsonUtility.ToJson(comboData[i]);
        }
    }

    public void RetrieveDataFromJson()
    {
        for (int i = 0; i < comboData.Count; i++)
        {
            // retrievedData must already hold as many entries as comboData and a save must have
            // run first.
            retrievedData[i] = JsonUtility.FromJson<ComboData>(savedToJson_String[i]);
        }
    }
}
