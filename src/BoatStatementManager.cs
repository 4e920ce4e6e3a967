/*
 * Holds a GameManager reference set in the Inspector; its Start and Update do nothing.
 */
using UnityEngine;

public class BoatStatementManager : MonoBehaviour
{
    public GameManager gameManager;
    void Start()
    {
    }
    void Update()
    {
    }
}
