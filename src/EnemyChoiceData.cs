/*
 * Carries one stage's EnemyData on a scroll element, set and read back through Data.
 */
using UnityEngine;

public class EnemyChoiceData : MonoBehaviour
{
    [SerializeField] [Header("DATA")] private EnemyData data;
    [SerializeField] [Header("Other")] private LepieCostumeSpawner[] costumeSpawners;

    public EnemyData Data { get { return data; } set { data = value; } }
     
}
