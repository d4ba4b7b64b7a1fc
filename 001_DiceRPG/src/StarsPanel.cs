using UnityEngine;

/// <summary>
/// Shows an encounter's star rating: the first n star objects are lit.
/// </summary>
public class StarsPanel : MonoBehaviour
{
    [SerializeField] private GameObject[] _stars;

    public void DisplayStars(int stars)
    {
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].SetActive(i < stars);
        }
    }
}
