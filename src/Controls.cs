/*
 * When either player's collider touches this object, it shows the end panel and declares the other
 * player the winner. Players are matched by GameObject name, not by tag.
 */
using UnityEngine;
using UnityEngine.UI;
public class Controls : MonoBehaviour
{
    
    public Text bangText;
    public GameObject panelEnd;
    #region UnityMethods
    public void OnCollisionEnter(Collision col){
        foreach(ContactPoint cp in col){
            if(cp.otherCollider.name=="Player1"){
                panelEnd.SetActive(true);
                bangText.text = "Player 2 Wins";
            }
            else if(cp.otherCollider.name=="Player2"){
                panelEnd.SetActive(true);
                bangText.text = "Player 1 Wins";
            }
        }
    }
    #endregion

}
