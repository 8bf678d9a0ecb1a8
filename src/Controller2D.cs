/*
 * Moves an object by a requested displacement, stopping it at colliders found by raycasts and
 * letting it walk up and down slopes. Move resets the per-move CollisionInfo and tries a slope
 * descent when moving down. It then clips the horizontal part of the velocity and then the
 * vertical part before translating. When the object is tagged Player, vertical hits also drive the
 * Player's death state, sounds and the Restart screen, and touching Ground freezes time.
 */
using UnityEngine;

public class Controller2D : RaycastController
{
    //ײ
    public CollisionInfo collisions;
    //µص
    private int fallTime;
    //ֵǶ
    private float maxClimbAngle = 80;
    //½Ƕ
    private float maxDescendAngle = 80;

    //Player
    private Player m_Player;
    //Bullet
    private Bullet m_Bullet;

    private AudioSource m_Audio;
    private AudioClip Hit;
    private AudioClip Fall;
    private GameObject m_Restart;

    /// <summary>
    /// GameObject.Find returns only active objects, so Restart is looked up here while it is still
    /// active.
    /// </summary>
    void Awake()
    {
        m_Restart = GameObject.Find("Restart");
    }
    public override void Start()
    {
        base.Start();

        m_Player = GameObject.Find("Player").GetComponent<Player>();
        m_Bullet = Resources.Load<GameObject>("Bullet").GetComponent<Bullet>();

        m_Audio = gameObject.GetComponent<AudioSource>();
        Hit = Resources.Load<AudioClip>("Sound/Hit");
        Fall = Resources.Load<AudioClip>("Sound/Fall");
    }
    public void Move(Vector3 velocity, bool standingOnPlatform = false)
    {
        //˶ǰҪRAY
        UpdateRaycastOrigins();

        //ײ
        collisions.Reset();
        // Saved before any slope change so HorizontalCollisions can restore the unmodified value
        // when a descent turns into a climb.
        collisions.velocityOld = velocity;

        if(velocity.y < 0)
        {
            //
            DesendSlope(ref velocity);
        }

        //ƶ
        if (velocity.x != 0)
        {
            HorizontalCollisions(ref velocity);
        }

        if (velocity.y != 0)
        {
            VerticalCollisions(ref velocity);
        }

        transform.Translate(velocity);
        if (standingOnPlatform)
        {
            collisions.below = true;
        }

    }
    //
    private void HorizontalCollisions(ref Vector3 velocity)
    {
        float directionX = Mathf.Sign(velocity.x);
        float rayLength = Mathf.Abs(velocity.x) + skinWidth;

        // Rays start at the bottom corner on the side of motion and step upward by
        // horizontalRaySpacing, so ray 0 is the lowest.
        for(int i=0;i< horizontalRayCount; i++)
        {
            //leftright
            Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight;
            //ΪheightˣUpǰÿ
            rayOrigin += Vector2.up * (horizontalRaySpacing * i);

            //
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, collisionMask);
            //debugRY֣麯һ棬ֻڽύеַƶǶ֮ڻ壬Ѿжϵ˸ߣ
            Debug.DrawRay(rayOrigin, Vector2.right * directionX * rayLength,Color.red);

            if (hit)
            {
                // Zero distance means the ray starts inside a collider; that ray is ignored rather
                // than blocking all motion.
                if (hit.distance == 0)
                {
                    continue;
                }
                float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);

                //ʤб

                //һ벿
                if(i == 0 && slopeAngle<= maxClimbAngle)
                {
                    // Switching from descending to climbing: the descent's changes are discarded
                    // by restoring the velocity saved in Move.
                    if (collisions.descendingSlope)
                    {
                        collisions.descendingSlope = false;
                        velocity = collisions.velocityOld;
                    }
                    float distanceToSlopeStart = 0;
                    // On a new slope, the part of the move that reaches the slope's foot is taken
                    // off first and added back after climbing. For vx 0.5, hit distance 0.2 and
                    // skinWidth 0.015, 0.185 is removed, only 0.315 is turned into climbing, then
                    // 0.185 is restored.
                    if(slopeAngle != collisions.slopeAngleOld)
                    {
                        distanceToSlopeStart = hit.distance - skinWidth;
                        velocity.x -= distanceToSlopeStart * directionX;
                    }
                    ClimbSlope(ref velocity, slopeAngle);
                    velocity.x += distanceToSlopeStart * directionX;
                }

                //б ⲿ ֹЩȨ˵
                if (!collisions.climbingSlope || slopeAngle > maxClimbAngle)
                {
                    // Blocked: x shrinks to the gap minus skinWidth, and the shorter ray length
                    // means later rays only act on nearer hits.
                    velocity.x = (hit.distance - skinWidth) * directionX;
                    rayLength = hit.distance;

                    //бٽеʱݶx  
                    if (collisions.climbingSlope)
                    {
                        velocity.y = Mathf.Tan(collisions.slopeAngle * Mathf.Deg2Rad) * Mathf.Abs(velocity.x);
                    }

                    collisions.left = directionX == -1;
                    collisions.right = directionX == 1;

                }
            }
        }
    }

    private void VerticalCollisions(ref Vector3 velocity)
    {
        float directionY = Mathf.Sign(velocity.y);
        float rayLength = Mathf.Abs(velocity.y) + skinWidth;
        // Rays run along the bottom or top edge; adding velocity.x casts them from where the
        // horizontal move will place the object.
        for (int i = 0; i < verticalRayCount; i++)
        {
            //topleft
            Vector2 rayOrigin = (directionY == -1) ? raycastOrigins.bottomLeft : raycastOrigins.topLeft;
            //ƫλ
            rayOrigin += Vector2.right * (verticalRaySpacing * i+velocity.x);

            //
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * directionY, rayLength, collisionMask);

            Debug.DrawRay(rayOrigin, Vector2.up * directionY * rayLength, Color.red);

            if (hit)
            {
                velocity.y = (hit.distance - skinWidth) * directionY;
                rayLength = hit.distance;

                // Player only: any hit not tagged Reward kills a living player once, playing Hit;
                // any hit other than Ground starts the death spin.
                if (gameObject.tag == "Player")
                {
                    //ײ
                    if (hit.transform.tag!= "Reward" && !m_Player.IsDeath)
                    {
                        m_Audio.PlayOneShot(Hit);
                        m_Player.IsDeath = true;
                    }
                    //ײĵ
                    if (hit.transform.name != "Ground")
                    {
                        m_Player.DeathRotate = true;
                    }
                    //ִڵ
                    if (hit.transform.name == "Ground")
                    {
                        // fallTime limits the Fall clip to one play per instance. Later Ground
                        // hits still stop the spin, show Restart and set timeScale to 0, which
                        // pauses everything driven by Time.deltaTime.
                        if(fallTime == 0)
                        {
                            m_Audio.PlayOneShot(Fall);
                            fallTime++;
                        }

                        m_Player.DeathRotate = false;
                        m_Restart.SetActive(true);
                        Time.timeScale = 0;
                    }

                }
                //бʱݶyֵ
                if (collisions.climbingSlope)
                {
                    velocity.x = (velocity.y / Mathf.Tan(collisions.slopeAngle * Mathf.Deg2Rad)) * Mathf.Sign(velocity.x);
                }

                collisions.below = directionY == -1;
                collisions.above = directionY == 1;
                
            }
        }
        //бݶy
        if (collisions.climbingSlope)
        {
            // After y is clipped, a horizontal ray from the new height checks whether the slope
            // changes within this move. A different angle stops x at that point and records the
            // new angle.
            float directionX = Mathf.Sign(velocity.x);
            rayLength = Mathf.Abs(velocity.x) + skinWidth;
            Vector2 rayOrigin = ((directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight) + Vector2.up * velocity.y;
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, collisionMask);

            if (hit)
            {
                float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);
                if (slopeAngle != collisions.slopeAngle)
                {
                    velocity.x = (hit.distance - skinWidth)*directionX;
                    collisions.slopeAngle = slopeAngle;
                }
            }
        }
    }

    //󶨺
    private void ClimbSlope(ref Vector3 velocity,float slopeAngle)
    {
        // Turns the horizontal distance into movement along the slope: for 30 degrees and vx 0.2,
        // y becomes 0.1 and x 0.173, still 0.2 in total.
        float moveDistance = Mathf.Abs(velocity.x);
        float climbVelocityY = Mathf.Sin(slopeAngle * Mathf.Deg2Rad) * moveDistance;

        // Applies only when the current y does not exceed the climb speed, so an upward jump is
        // left unchanged.
        if(velocity.y <= climbVelocityY)
        {
            velocity.y = climbVelocityY;
            velocity.x = Mathf.Cos(slopeAngle * Mathf.Deg2Rad) * moveDistance * Mathf.Sign(velocity.x);
            collisions.below = true;
            collisions.climbingSlope = true;
            collisions.slopeAngle = slopeAngle;
        }
    }

    private void DesendSlope(ref Vector3 velocity)
    {
        float directionX = Mathf.Sign(velocity.x);
        //ߵϵڷb£פϵ
        Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomRight : raycastOrigins.bottomLeft;

        RaycastHit2D hit = Physics2D.Raycast(rayOrigin, -Vector2.up, Mathf.Infinity, collisionMask);

        if (hit)
        {
            //ߵб߽Ƕ
            float slopeAngle = Vector2.Angle(hit.normal, Vector2.up);

            if (slopeAngle != 0 && slopeAngle <= maxDescendAngle)
            {
                // A normal x with the same sign as the motion means the slope falls away in the
                // moving direction.
                if(Mathf.Sign(hit.normal.x) == directionX)
                {
                    //¶ʱ
                    if (hit.distance - skinWidth <= Mathf.Tan(slopeAngle * Mathf.Deg2Rad) * Mathf.Abs(velocity.x))
                    {
                        // Reached only when the ground is within the drop the slope makes over
                        // this move, so a body in the air is not pulled onto the slope.
                        float moveDistance = Mathf.Abs(velocity.x);
                        float descendVelocityY = Mathf.Sin(slopeAngle * Mathf.Deg2Rad) * moveDistance;

                        velocity.x = Mathf.Cos(slopeAngle * Mathf.Deg2Rad) * moveDistance * Mathf.Sign(velocity.x);
                        velocity.y -= descendVelocityY;

                        collisions.slopeAngle = slopeAngle;
                        collisions.descendingSlope = true;
                        collisions.below = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ײ
    /// </summary>
    public struct CollisionInfo
    {
        public bool above;
        public bool below;
        public bool left;
        public bool right;

        //бǶܳͷٶȷָ
        public bool climbingSlope;
        public bool descendingSlope;

        //бǶ
        public float slopeAngle, slopeAngleOld;

        //velocity
        public Vector3 velocityOld;

        /// <summary>
        /// Clears the flags before each move. The current angle becomes slopeAngleOld, so
        /// HorizontalCollisions can tell a new slope from the one climbed in the last move.
        /// velocityOld is left for Move to overwrite.
        /// </summary>
        public void Reset()
        {
            above =below= left = right = false;
            climbingSlope = false;
            descendingSlope = false;

            slopeAngleOld = slopeAngle;
            slopeAngle = 0;
        }

    }
}
