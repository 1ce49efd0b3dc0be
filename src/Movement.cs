/*
 * Each frame, reads four movement keys chosen by control, adds speed-scaled acceleration to the
 * Rigidbody2D's velocity and sets the Animator's Direction value. Touching the assigned top,
 * bottom, right or left wall clears the matching flag, so that key stops pushing until the wall is
 * left again.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Animator anim;
    private int last_state = 1;
    public string control = "ARROWS";
   
    //Limit coordinates
    private float xmin, xmax;
    public float speed = 12.0f;


    private Rigidbody2D rb2D;
    //Movement keys
    private KeyCode Up, Down, Left, Right;

    //Walls

    public Collider2D top;
    private bool btop = true;
    public Collider2D bottom;
    private bool bbottom = true;
    public Collider2D right;
    private bool bright = true;
    public Collider2D left;
    private bool bleft = true;






    //Set up player
    void Start()
    {

        rb2D = GetComponent<Rigidbody2D>();

        //Control-type-dependant
        if(control == "ARROWS")
        {
            // Any other control value leaves all four keys at KeyCode.None, so no key steers the
            // body.
            Up = KeyCode.UpArrow;
            Down = KeyCode.DownArrow;
            Left = KeyCode.LeftArrow;
            Right = KeyCode.RightArrow;
        }
        else if (control == "WADS")
        {
            Up = KeyCode.W;
            Down = KeyCode.S;
            Left = KeyCode.A;
            Right = KeyCode.D;
        }
    }

    // Update is called once per frame
    void Update()
    {
        HandleMovement();
    }

    void HandleMovement()
    {
        //Computing Velocity

        Vector2 decisor = Vector2.zero;

        //IF LEFT or RIGHT
        if (Input.GetKey(Right) && bright)
        {
            decisor.x = speed;
            // Direction values 1 to 4 mean right, left, up and down. When a vertical key is also
            // held, its value overwrites this one in the same frame.
            anim.SetInteger("Direction", 1);
            last_state = 1;

        }
        else if (Input.GetKey(Left) && bleft)
        {
            decisor.x = -speed;
            anim.SetInteger("Direction", 2);
            last_state = 2;

        } 
        

        //IF TOP or BOTTOM
        if (Input.GetKey(Up) && btop)
        {
            decisor.y = speed;
            anim.SetInteger("Direction", 3);
            last_state = 3;

        }
        else if (Input.GetKey(Down) && bbottom)
        {
            decisor.y = -speed;
            anim.SetInteger("Direction", 4);
            last_state = 4;
        }
        else if(rb2D.velocity == Vector2.zero)
        {
            // Idle values are last_state + 4, so 5 to 8. This branch runs whenever neither
            // vertical key applies, including while only a horizontal key is held. From rest it
            // therefore replaces 1 or 2 with 5 or 6 for that frame.
            anim.SetInteger("Direction", last_state + 4);
        }

        
           
        


        // Adds to the current velocity rather than replacing it, so holding a key keeps
        // accelerating by speed per second unless drag or collisions slow the body.
        rb2D.velocity = new Vector2(rb2D.velocity.x + decisor.x * Time.deltaTime, rb2D.velocity.y + decisor.y * Time.deltaTime);

    }

    /// <summary>
    /// Blocking is per direction: touching the right wall only stops the Right key. Moving left
    /// away from it still works until OnCollisionExit2D restores the flag.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //TouchWall
        if (top && collision.gameObject == top.gameObject)
        {
            btop = false;

        }
        if (bottom && collision.gameObject == bottom.gameObject)
        {
            bbottom = false;
        }
        if (right && collision.gameObject == right.gameObject)
        {
            bright = false;
        }
        if (left && collision.gameObject == left.gameObject)
        {
            bleft = false;

        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        //TouchWall
        if (top && collision.gameObject == top.gameObject)
        {
            btop = true;

        }
        if (bottom && collision.gameObject == bottom.gameObject)
        {
            bbottom = true;
        }
        if (right && collision.gameObject == right.gameObject)
        {
            bright = true;
        }
        if (left && collision.gameObject == left.gameObject)
        {
            bleft = true;

        }
    }





}
