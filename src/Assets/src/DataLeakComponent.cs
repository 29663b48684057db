/*
 * A clickable pickup that raises OnDataLeakClicked when clicked and disappears either then or
 * after lifetime seconds.
 */
using UnityEngine;

public class DataLeakComponent : MonoBehaviour
{
    public float lifetime;

    void Update()
    {
        CheckLifetime();

        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("mouse clicked");

            Vector3 mousePosition = Input.mousePosition;
            mousePosition.z = Camera.main.nearClipPlane;

            // A zero direction and zero distance make this a point test at the click. Every leak
            // runs it, so the gameObject check limits the reward to the clicked one.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(mousePosition),
                                                  Vector2.zero,
                                                  0f,
                                                  LayerMask.GetMask("DataLeak"));

            if (hit.collider != null && hit.collider.CompareTag("DataLeak") && hit.collider.gameObject == gameObject)
            {
                PlayerEvents.OnDataLeakClicked?.Invoke();

                Destroy(gameObject);
                
            }

        }
    }

    private void CheckLifetime()
    {
        // Lifetime is checked before it is reduced, so removal happens on the frame after it
        // reaches zero.
        if (lifetime <= 0f)
        {
            Destroy(gameObject);
        }

        else
        {
            lifetime -= Time.deltaTime;
        }
    }

}
