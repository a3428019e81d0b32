/*
 * Spawns the background prefab chosen by _value as a child, then sets a fixed rotation, a scale of
 * 9000 and a local position.
 */
using UnityEngine;

public class StageChoiceElement : MonoBehaviour
{
    [SerializeField] private GameObject[] backgroundPrefebs;
    [SerializeField] private Material[] materials_n;
    [SerializeField] private Material[] materials_9;

    public void SetBackground(int _value, int _material)
    {
        // Spawned at the world origin; the localPosition set below then places it relative to this
        // element.
        GameObject background = Instantiate(backgroundPrefebs[_value], Vector3.zero, Quaternion.identity, transform);
        background.transform.Rotate(-100, 0, -150);
        background.transform.localScale = Vector3.one * 9000;
        background.transform.localPosition = new Vector3(37, -219, 0);
    }
}
