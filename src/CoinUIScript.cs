/*
 * Handles the done button on a coin's child UI. It commits the parent coin using the same steps as
 * CoinDragScript.coin_DoneButton, but it judges validity from the parent's CoinDragScript and logs
 * the result.
 */
using UnityEngine;
using System.Collections;

public class CoinUIScript : MonoBehaviour {

    /// <summary>
    /// This runs on the child, so the one-second wait lasts while this object stays active. It then
    /// sets the parent to y = 2.487 and freezes its Y movement and rotation.
    /// </summary>
    IEnumerator CoinSettingsRoutine()
    {
        yield return new WaitForSeconds(1);
        transform.parent.gameObject.transform.localPosition = new Vector3(transform.parent.gameObject.transform.localPosition.x, 2.487f, transform.parent.gameObject.transform.localPosition.z);
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;


    }


    public void coin_DoneButton()
    {
        SoundManager.buttonAudioSource.Play();
        // The placement must be valid in the parent's drag script and the shared touching flag
        // must be clear at the moment of the press.
        if (transform.parent.GetComponent<CoinDragScript>().isCoinPlacementPossible && !StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
        {
            StandardTouchScript.numberOfCoinsToBePlaced--;
            StartCoroutine("CoinSettingsRoutine");

            // Disabling the parent's drag script removes its gesture handler. Child 0 is the glow
            // circle.
            transform.parent.GetComponent<CoinDragScript>().enabled = false;
            transform.parent.GetChild(0).gameObject.SetActive(false);
            transform.parent.GetChild(1).gameObject.SetActive(false);

            if (StandardTouchScript.numberOfCoinsToBePlaced <= 0)
            {
                StandardTouchScript.isCoinBeingPlaced = false;
                StandardTouchScript.numberOfCoinsToBePlaced = 0;
                StandardTouchScript.coinPlacementName = "none";
            }
            transform.parent.gameObject.GetComponent<MeshCollider>().isTrigger = false;

            transform.parent.gameObject.GetComponent<Rigidbody>().useGravity = true;
            transform.parent.GetComponent<Rigidbody>().isKinematic = false;
            StandardTouchScript.coinPlacementName = StandardTouchScript.coinPlacementName.Replace(transform.parent.gameObject.name, " ");
            Debug.Log(StandardTouchScript.coinPlacementName + ": Coin Placed Name");
        }
        else
        {

            // A rejected press changes no state. The coin stays draggable.
            Debug.Log("Unable to place coin anywhere on the board...");

        }

    }



}
