using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The first scene: the data containers, then the intro (LoadHome with its logo animator and three outfits, FaceBookManager).
DataLoader.Load();
Host.Scene(() =>
{
    LoadHome home = new GameObject("LoadHome").AddComponent<LoadHome>();
    Host.Set(home, "percentLogoAnimator", new GameObject("PercentLogo").AddComponent<Animator>());
    GameObject[] dress = new GameObject[3];
    for (int i = 0; i < dress.Length; i++)
    {
        dress[i] = new GameObject("LepieDress_" + i);
        dress[i].SetActive(false);
    }
    Host.Set(home, "lepieDress", dress);
    new GameObject("FaceBookManager").AddComponent<FaceBookManager>();
});
string intro = SceneManager.GetActiveScene().name;
if (!Host.RunUntil(() => SceneManager.GetActiveScene().name != intro, 10f))
    throw new Exception("the intro never loaded the next scene");
Console.WriteLine("Scene reached: " + SceneManager.GetActiveScene().name);
