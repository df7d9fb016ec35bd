/*
 * Reads level definitions from an XML TextAsset into levelTypes on Awake and returns them by level
 * number. Each level element's first six child nodes are read by position, not by tag name:
 * number, completion time, missing pieces, image path, sound name and effect name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class LevelManager : MonoBehaviour
{
    public TextAsset LevelDatabase;
    public LevelType mylevel;
    public List<LevelType> levelTypes = new List<LevelType>();

    void Awake()
    {
        loadLevels();
    }

    void Start()
    {
        mylevel = GetLevelData(1);
        

    }
  
    
    public void loadLevels()
    {
        // Load
        XmlDocument xdoc = new XmlDocument();
        xdoc.LoadXml(LevelDatabase.text);
        XmlNodeList xList = xdoc.GetElementsByTagName("level");
        // Clearing first makes a repeat call replace the list instead of appending to it.
        levelTypes.Clear();
        for (int i = 0; i < xList.Count; i++)
        {
            LevelType tempLevel = new LevelType();
            // int.Parse throws on non-numeric text. Comment nodes inside a level element would
            // shift the positional reads.
            tempLevel.level_no = int.Parse(xList[i].ChildNodes.Item(0).InnerText.Trim());
            tempLevel.level_completion_time = int.Parse(xList[i].ChildNodes.Item(1).InnerText.Trim());
            tempLevel.missing_pieces = int.Parse(xList[i].ChildNodes.Item(2).InnerText.Trim());
            tempLevel.image_path = xList[i].ChildNodes.Item(3).InnerText.Trim();
            tempLevel.specific_sound_name = xList[i].ChildNodes.Item(4).InnerText.Trim();
            tempLevel.specific_vfx_name = xList[i].ChildNodes.Item(5).InnerText.Trim();
            levelTypes.Add(tempLevel);
        }
      
    }

    public LevelType GetLevelData(int levelNO)
    {
        // levelNO is 1-based; a number outside 1..Count throws.
        return levelTypes[levelNO - 1];
    }

}
