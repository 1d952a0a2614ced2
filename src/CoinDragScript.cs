/*
 * Lets a coin be dragged by a TouchScript transform gesture, held inside a fixed XZ area at height
 * 0.2. On each drag event and each frame it turns the glow circle blue and sets
 * isCoinPlacementPossible only when the coin is within 1.17 units of
 * StandardTouchScript.carromCentre and the shared touching flag is clear. coin_DoneButton commits
 * a valid placement: it counts the coin off, stops dragging, hides the helper children and hands
 * the coin to physics. A one-second coroutine then fixes its resting height, rotation and
 * constraints.
 */
using UnityEngine;
using System.Collections;

public class CoinDragScript : MonoBehaviour
{
    /// <summary>
    /// Sprite on child 0. Blue marks a valid spot and red an invalid one.
    /// </summary>
    SpriteRenderer glowCircle;
    Transform cachedTransform;

    /// <summary>
    /// CoinUIScript also reads this before it commits the parent coin.
    /// </summary>
    public bool isCoinPlacementPossible;

    // Use this for initialization
    void Start()
    {
       
        glowCircle = transform.GetChild(0).GetComponent<SpriteRenderer>();
        glowCircle.color = Color.blue;
        cachedTransform = transform;
    }

    void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable means that disabling this
        // component in coin_DoneButton stops any further dragging.
        GetComponent<TouchScript.Gestures.TransformGesture>().Transformed += OnDrag;




    }

    void OnDisable()
    {
        GetComponent<TouchScript.Gestures.TransformGesture>().Transformed -= OnDrag;

    }

    private void OnDrag(object sender, System.EventArgs e)
    {
        TouchScript.Gestures.TransformGesture gesture = sender as TouchScript.Gestures.TransformGesture;


        // apply the actual values to our transform
        gesture.ApplyTransform(transform);
        // Clamps the coin to the board area. For example, a drag to x = 9, z = -6 becomes x = 7.4,
        // z = -5, and y is always forced to 0.2.
        float clampPosX = Mathf.Clamp(cachedTransform.position.x, -2.9f, 7.4f);
        float clampPosZ = Mathf.Clamp(cachedTransform.position.z, -5f, 5f);
        cachedTransform.position = new Vector3(clampPosX, 0.2f, clampPosZ);


        // A coin 1.2 units from the centre stays red whatever the touching flag says.
        if (Vector3.Distance(this.transform.localPosition, StandardTouchScript.carromCentre) < 1.17f)
        {
            if (StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
            {
                glowCircle.color = Color.red;
                isCoinPlacementPossible = false;
            }
            else
            {
                glowCircle.color = Color.blue;
                isCoinPlacementPossible = true;
            }
        }
        else
        {
            glowCircle.color = Color.red;
            isCoinPlacementPossible = false;
        }


    }

    // Update is called once per frame
    void Update()
    {

        // Repeats the drag check each frame, so the glow still follows changes to the shared
        // touching flag made by trigger callbacks when the coin is not moving.
        if (Vector3.Distance(this.transform.localPosition, StandardTouchScript.carromCentre) < 1.17f)
        {
            if (StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
            {
                glowCircle.color = Color.red;
                isCoinPlacementPossible = false;
            }
            else
            {
                glowCircle.color = Color.blue;
                isCoinPlacementPossible = true;
            }
        }
        else
        {
            glowCircle.color = Color.red;
            isCoinPlacementPossible = false;
        }
    }

    /// <summary>
    /// Waits one second after physics is enabled. It then sets y to 2.487 and the shared initial
    /// rotation, and freezes Y movement and all rotation.
    /// </summary>
    IEnumerator CoinSettingsRoutine()
    {
        yield return new WaitForSeconds(1);
        transform.localPosition = new Vector3(transform.localPosition.x, 2.487f, transform.localPosition.z);
        transform.rotation = StandardTouchScript.coinsInitialRotation;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;


    }
    public void coin_DoneButton()
    {
        SoundManager.buttonAudioSource.Play();
        // Re-reads the shared flag because the cached result may be a frame old.
        if (isCoinPlacementPossible && !StandardTouchScript.isCoinTouching_OtherCoins_BoardCircle)
        {


            StandardTouchScript.numberOfCoinsToBePlaced--;
            StartCoroutine("CoinSettingsRoutine");
            GetComponent<CoinDragScript>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);

            // Clamps the counter at zero and leaves placement mode once the last coin is
            // committed.
            if (StandardTouchScript.numberOfCoinsToBePlaced <= 0)
            {
                StandardTouchScript.isCoinBeingPlaced = false;
                StandardTouchScript.numberOfCoinsToBePlaced = 0;
                StandardTouchScript.coinPlacementName = "none";
            }


            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<MeshCollider>().isTrigger = false;
            GetComponent<Rigidbody>().isKinematic = false;
            StandardTouchScript.coinPlacementName = StandardTouchScript.coinPlacementName.Replace(gameObject.name, " ");
        }

    }

}
