/*
 * Plays a random clip from randAudio on the object's AudioSource, both for hard impacts and when
 * PlayRandomSound is called. It can also recolor a basketball material depending on what lies
 * below the object. Start waits one second and then, if delayPhysics is set, releases a kinematic
 * Rigidbody and nudges it. The basketball check runs four times a second, starting one second
 * after Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitSound : MonoBehaviour
{
    public AudioClip[] randAudio;

    public float maxThresh = 3f;

    public bool delayPhysics;

    public bool isBasketball;

    public Material bball;

    public Color[] bballcol;

    private RaycastHit hit;

    public bool checkRigidBody;

    private void Awake()
    {
        if (this.isBasketball)
        {
            base.InvokeRepeating("FakeUpdate", 1f, 0.25f);
        }
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        if (this.delayPhysics && base.GetComponent<Rigidbody>())
        {
            base.GetComponent<Rigidbody>().isKinematic = false;
            base.GetComponent<Rigidbody>().AddForce(Vector3.one * 1f);
        }
    }

    private void FakeUpdate()
    {
        // Casts 1.5 units straight down against layer 0 only. A hit object named exactly Vent
        // selects the second color; any other hit, or no hit, selects the first.
        if (Physics.Raycast(base.transform.position, Vector3.down, out this.hit, 1.5f, LayerMaskHelper.OnlyIncluding(new int[] { 0 })))
        {
            if (this.hit.transform.name.CompareTo("Vent") != 0)
            {
                this.bball.color = this.bballcol[0];
            }
            else
            {
                this.bball.color = this.bballcol[1];
            }
        }
        else
        {
            this.bball.color = this.bballcol[0];
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        // Impacts count only above maxThresh relative speed, and collisions in the first five
        // seconds after load make no sound.
        if (other.relativeVelocity.magnitude > this.maxThresh && Time.timeSinceLevelLoad > 5)
        {
            base.GetComponent<AudioSource>().clip = this.randAudio[UnityEngine.Random.Range(0, this.randAudio.Length)];
            // Pitch varies between 0.8 and 1.1 each time.
            base.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.1f);
            base.GetComponent<AudioSource>().Play();
        }
    }

    private void PlayRandomSound()
    {
        // With checkRigidBody set, objects without a Rigidbody stay silent.
        if (this.checkRigidBody && !base.GetComponent<Rigidbody>())
        {
            return;
        }
        if (base.GetComponent<AudioSource>().isPlaying)
        {
            base.GetComponent<AudioSource>().Stop();
        }
        base.GetComponent<AudioSource>().clip = this.randAudio[UnityEngine.Random.Range(0, this.randAudio.Length)];
        base.GetComponent<AudioSource>().Play();
        base.CancelInvoke("TurnOffSound");
        // One second after the clip ends, playback is stopped by toggling the source off and on;
        // cancelling first keeps only the latest timer.
        base.Invoke("TurnOffSound", base.GetComponent<AudioSource>().clip.length + 1f);
    }

    private void TurnOffSound()
    {
        base.GetComponent<AudioSource>().enabled = false;
        base.GetComponent<AudioSource>().enabled = true;
    }
}
