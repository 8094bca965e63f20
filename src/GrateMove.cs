/*
 * Slides an object toward a target position or back to its start with smoothing, and can also
 * swing it toward one of two reference rotations. While swinging, it shrinks the player's
 * CharacterController radius whenever the player stands close to a marker inside it. Awake fixes
 * the start and target positions, may attach a child Disabler, and two seconds later gives
 * collider children kinematic rigidbodies. The visibility callbacks gate Update: once the level
 * has run for more than four seconds, movement continues only while the object is visible or for
 * three seconds after it leaves view.
 */
using System;
using UnityEngine;

public class GrateMove : MonoBehaviour
{
    /// <summary>
    /// When true, Update damps the local position toward toPos; when false, it damps toward fromPos
    /// or toward zero, depending on canBack.
    /// </summary>
    public bool move;

    /// <summary>
    /// Serves as the SmoothDamp smoothing time and also as the per-second lerp rate for rotation,
    /// so a larger value slows sliding but speeds up turning.
    /// </summary>
    public float speed;

    public Vector3 toPos;

    public Vector3 fromPos;

    private Transform thisTransform;

    /// <summary>
    /// When set, the return target is local zero instead of fromPos.
    /// </summary>
    public bool canBack;

    /// <summary>
    /// Chooses the axis of the 1.5-unit grate offset: x when true, z when false.
    /// </summary>
    public bool ex = true;

    public bool destroy = true;

    public bool grate = true;

    public bool checkDist = true;

    /// <summary>
    /// Picks the rotation target: targetPosition1 when true, targetPosition2 when false.
    /// </summary>
    public bool goRotate = true;

    /// <summary>
    /// Enables the visibility gating of Update through go and DoGo.
    /// </summary>
    public bool checkGo = true;

    private Vector3 velocity = Vector3.zero;

    public Transform targetPosition;
    public Transform targetPosition2;
    public Transform targetPosition1;
    public Transform player;

    /// <summary>
    /// Horizontal offset from thing to the player, using x and z only.
    /// </summary>
    private Vector2 dist;
    public static bool inLocker;
    public Transform thing;
    public GameObject _Disabler;
    public bool addDisabler;

    public bool canRotate;
    /// <summary>
    /// Remembers the last radius state so that the CharacterController radius is written only when
    /// the player enters or leaves.
    /// </summary>
    public bool isInside;
    private float pdist;
    private bool go;

    private void AddDisabler()
    {
        // The new child carries a Disabler with maxDist set to 50.
        _Disabler = new GameObject("Disabler");
        _Disabler.transform.parent = base.transform;
        _Disabler.AddComponent<Disabler>();
        _Disabler.GetComponent<Disabler>().maxDist = 50f;
    }

    private void Awake()
    {
        // fromPos is captured before any offset is applied, so it always holds the starting local
        // position.
        this.fromPos = base.transform.localPosition;
        if (this.grate)
        {
            // Example: a grate at local (10, 0, 4) with ex set gets toPos (8.5, 0, 4); with ex
            // cleared it gets (10, 0, 2.5).
            this.toPos = base.transform.localPosition;
            if (this.ex)
            {
                this.toPos.x = this.toPos.x - 1.5f;
            }
            else
            {
                this.toPos.z = this.toPos.z - 1.5f;
            }
        }
        this.thisTransform = base.transform;
        if (this.addDisabler)
        {
            this.AddDisabler();
        }
        // Runs once, two seconds after Awake.
        base.Invoke("CheckChildren", 2f);
        if (this.player == null) { this.player = Camera.main.transform; }
    }

    private void CheckChildren()
    {
        foreach (Collider childCollider in base.GetComponentsInChildren<Collider>())
        {
            // Nothing is added if this object itself has a MeshCollider; otherwise every child
            // collider without a Rigidbody gets a kinematic, gravity-free one.
            if (!childCollider.GetComponent<Rigidbody>() && !base.GetComponent<MeshCollider>())
            {
                childCollider.gameObject.AddComponent<Rigidbody>();
                childCollider.GetComponent<Rigidbody>().isKinematic = true;
                childCollider.GetComponent<Rigidbody>().useGravity = false;
            }
        }
    }

    private void OnBecameVisible()
    {
        if (this.checkGo)
        {
            // Cancelling the pending DoGo means that coming back into view within three seconds
            // keeps go true.
            base.CancelInvoke("DoGo");
            this.go = true;
        }
    }

    private void OnBecameInvisible()
    {
        if (this.checkGo)
        {
            base.CancelInvoke("DoGo");
            // Gives a three-second grace period before the object stops updating.
            base.Invoke("DoGo", 3f);
            return;
        }
    }

    private void DoGo()
    {
        this.go = false;
    }

    private void Update()
    {
        // For the first four seconds after load the object updates regardless of visibility.
        if (Time.timeSinceLevelLoad > 4 && !this.go && this.checkGo)
        {
            return;
        }
        Vector3 targetPos = this.toPos;
        // Vector3 inequality is approximate, so damping stops once the position is within a tiny
        // distance of the target.
        if (this.move && this.thisTransform.localPosition != targetPos)
        {
            this.thisTransform.localPosition = Vector3.SmoothDamp(this.thisTransform.localPosition, targetPos, ref this.velocity, this.speed);
            if (this.destroy)
            {
                // Removes only this script, not the GameObject, five seconds after the first
                // moving frame, leaving the object wherever it is at that moment.
                UnityEngine.Object.Destroy(this, 5f);
            }
        }
        if (!this.move && this.thisTransform.localPosition != this.fromPos && !this.canBack)
        {
            this.thisTransform.localPosition = Vector3.SmoothDamp(this.thisTransform.localPosition, this.fromPos, ref this.velocity, this.speed);
        }
        if (!this.move && this.thisTransform.localPosition != Vector3.zero && this.canBack)
        {
            this.thisTransform.localPosition = Vector3.SmoothDamp(this.thisTransform.localPosition, Vector3.zero, ref this.velocity, this.speed);
        }
        if (this.canRotate)
        {
            Quaternion targetRot2 = this.targetPosition2.rotation;
            Quaternion targetRot1 = this.targetPosition1.rotation;
            if (this.checkDist)
            {
                // sqrMagnitude below 0.15 means the player is within about 0.39 units
                // horizontally; height is ignored.
                this.dist = new Vector2(this.player.position.x - this.thing.position.x, this.player.position.z - this.thing.position.z);

                // The player counts as inside only when the object has fully reached the
                // targetPosition1 rotation.
                if (this.dist.sqrMagnitude < 0.15f && this.thisTransform.rotation == targetRot1)
                {
                    if (!this.isInside)
                    {
                        // The radius is 0.3 while inside and goes back to 0.5 on leaving.
                        this.player.GetComponent<CharacterController>().radius = 0.3f;
                    }
                    this.isInside = true;
                }
                else
                {
                    if (this.isInside)
                    {
                        this.player.GetComponent<CharacterController>().radius = 0.5f;
                    }
                    this.isInside = false;
                }
            }
            if (!this.goRotate)
            {
                // The lerp factor is speed times the frame time, so with speed 2 at 60 fps each
                // frame closes about 3% of the remaining angle.
                this.thisTransform.rotation = Quaternion.Lerp(this.thisTransform.rotation, targetRot2, this.speed * Time.deltaTime);
            }
            if (this.goRotate)
            {
                this.thisTransform.rotation = Quaternion.Lerp(this.thisTransform.rotation, targetRot1, this.speed * Time.deltaTime);
            }
        }
    }

    private void ResetRotate()
    {
        this.goRotate = true;
        // Aims the swing back at targetPosition1 and resets the interaction prompt.
        base.GetComponent<InteractText>().theText = "Open door";
    }
}
