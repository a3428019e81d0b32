/*
 * Finds the data folder, then inside one Host.Scene call adds a container component per JSON file
 * and fills its serialized fields through Host.Set; the script container is started only after
 * that call returns.
 */
using System;
using System.IO;
using UnityEngine;

// Plays the data scene: one container per data/ file, its serialized fields set, woken as a scene load wakes them.
public static class DataLoader
{
    public static void Load()
    {
        string dir = Find(AppContext.BaseDirectory) ?? throw new DirectoryNotFoundException("data/");
        Func<string, string> read = _name => File.ReadAllText(Path.Combine(dir, _name + ".json"));
        LepieScriptDataContainer scripts = null;
        Host.Scene(() =>
        {
            Host.Set(Add<DanceDataContainer>(), "json", read("dances"));
            string[] dress = { "dress_hats", "dress_cloth", "dress_shoes", "dress_acc" };
            for (int i = 0; i < dress.Length; i++)
            {
                DressDataContainer c = Add<DressDataContainer>();
                // Slot i gets enum value i, so the order of the dress file names must match
                // E_Dress (index 0 is hats).
                Host.Set(c, "e_Dress", (E_Dress)i);
                Host.Set(c, "json", read(dress[i]));
            }
            Host.Set(Add<StageDataContainer>(), "json", read("stages"));
            // Quests are parsed here and set as an item array, not as raw JSON.
            Host.Set(Add<QuestDataContainer>(), "questDatas", JsonUtility.FromJson<JsonObjectWrap<QuestData>>(read("quests")).Items);
            scripts = Add<LepieScriptDataContainer>();
            Host.Set(scripts, "json", read("lepie_scripts"));
        });
        // scripts is assigned inside the lambda, so Start runs once its json field is set.
        scripts.Start();
    }

    static T Add<T>() where T : Component { return new GameObject(typeof(T).Name).AddComponent<T>(); }

    static string Find(string _from)
    {
        // Walks up to the filesystem root; a folder counts only if it holds data/dances.json.
        for (DirectoryInfo d = new DirectoryInfo(_from); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "data", "dances.json")))
                return Path.Combine(d.FullName, "data");
        return null;
    }
}
