/*
 * Watches a character's first child and calls Die once it drops below yCoordOfDeath. Die disables
 * the listed spring joints and, during play before a win, lowers peopleAlive and plays sound 2.
 * The other two methods toggle the MouseDrag component.
 */
using UnityEngine;

public class NpcStatementManager : MonoBehaviour
{
    public MouseDrag body;
    public SpringJoint2D[] LimbsWithForse;
    bool isAlive = true;
    void Update()
    {
        if (isAlive)
        {
            if (transform.GetChild(0).position.y < GlobalVariables.yCoordOfDeath)
            {
                Die();
            }
        }
    }
    public void TurnOffMouseDrag()
    {
        body.enabled = false;
    }
    public void TurnOnMouseDrag()
    {
       body.enabled = true;
    }
    public void Die()
    {
        isAlive = false;
        foreach( SpringJoint2D limb in LimbsWithForse)
        {
            limb.enabled = false;
        }
        if (GlobalVariables.gameBegan&&!GlobalVariables.win)
        {
            GlobalVariables.peopleAlive--;
            SoundManager.Instance.PlaySound(2);
        }
    }
}
