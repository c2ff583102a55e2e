/*
 * Keeps a scene singleton that saves stat changes as JSON in StatChange.txt and reads them back.
 * SaveStatChanges serializes the whole list and overwrites the file, and GetAllStatChanges reads
 * and deserializes it through DataManager, then passes the list to a callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class StatsChangeManager : MonoBehaviour
{
    [SerializeField] private Color _increaseColor;
    [SerializeField] private Color _stayColor;
	[SerializeField] private Color _decreaseColor;

    #region SINGELTON

    private static StatsChangeManager _instance;
    public static StatsChangeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The instance is found and cached on first access. If the scene has none, this
                // returns null and searches again on the next access.
                _instance = FindObjectOfType(typeof(StatsChangeManager)) as StatsChangeManager;
            }
            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }

    #endregion

    // Use this for initialization
    void Start ()
    {
		List<Stat> stats = new List<Stat>();
		
		// UserManager
		stats.Add(new Stat("userexperience", DataType.User, ChangeFrequency.Monthly));
		stats.Add(new Stat("usermanagerialrating", DataType.User, ChangeFrequency.Monthly));

		// StaffManager
		stats.Add(new Stat("managermorale", DataType.User, ChangeFrequency.Monthly));
		stats.Add(new Stat("managertactics", DataType.User, ChangeFrequency.Monthly));
		stats.Add(new Stat("managerloyalty", DataType.User, ChangeFrequency.Monthly));
		stats.Add(new Stat("manageroverallrating", DataType.User, ChangeFrequency.Monthly));
		stats.Add(new Stat("managermanmanagement", DataType.User, ChangeFrequency.Monthly));
		stats.Add(new Stat("managermotivation", DataType.User, ChangeFrequency.Monthly));
    }

    public Color QueryStatChange(string statId, string recordId)
    {
        return _stayColor;
    }

    public void SaveStatChanges(List<StatChange> statChanges)
    {
        try
        {
            // Serialization is inside the try, so its failures are logged just like write failures
            // and never reach the caller.
            var json = DataManager.ToJSON(statChanges);

			// The file is overwritten, so each save replaces all earlier changes.
			StreamWriter writer = new StreamWriter(DataManager.Instance.GlobalFilePath + "StatChange.txt");
            writer.Write(json);
            writer.Close();
        }
		catch(Exception)
        {
			Debug.LogError("An error occurred saving the stat change");
        }

    }
	
	public static void GetAllStatChanges(Action<List<StatChange>> callback)
	{
		var contents = DataManager.Instance.ReadTextFile("StatChange.txt");
		var result = DataManager.FromJSON<List<StatChange>>(contents);
		// The callback runs synchronously. Read and parse exceptions propagate to the caller.
		callback(result);
	}
}
