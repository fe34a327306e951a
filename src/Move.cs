/*
 * Moves the object back and forth along world x between init_XPos and target_XPos at MoveSpeed
 * units per second, keeping the y and z it had at start.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    // Use this for initialization
    public float MoveSpeed = 1.0f;
    public float target_XPos = 12.9f;
    public float init_XPos = -1.0f;
    public bool isRight = true;

    Vector3 target;
    Vector3 init_pos;

    bool forward = true;
    void Start()
    {
        target = new Vector3(target_XPos, transform.position.y, transform.position.z);

        init_pos = new Vector3(init_XPos, transform.position.y, transform.position.z);
        // Takes one step toward the target already in Start, using that frame's deltaTime.
        transform.position = Vector3.MoveTowards(transform.position, target, MoveSpeed * Time.deltaTime);
    }

    // Update is called once per frame
    void Update()
    {
        // isRight says on which side of the start the target lies. The direction flips when x
        // reaches or passes either end, so the object turns back at both ends.
        if (isRight)
        {

            if (transform.position.x >= target.x)
            {
                forward = false;
            }
            else if (transform.position.x <= init_pos.x)
            {
                forward = true;
            }
        }
        else
        {
            if (transform.position.x <= target.x)
            {
                forward = false;
            }
            else if (transform.position.x >= init_pos.x)
            {
                forward = true;
            }
        }




        if (forward)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, MoveSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, init_pos, MoveSpeed * Time.deltaTime);
        }




    }
}
