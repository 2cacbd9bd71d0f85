/*
 * Walks the character back and forth along the path waypoints with DOTween, picking a directional
 * walk animation bool from where each target lies. Each finished tween calls Walk again, and at
 * the end the path is reversed and walking carries on the other way. On the first leg of the
 * forward pass it may pause to show a "hey" or "idle" state, then resume.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SpriteRenderer))]
public class Sheikh : Singleton<Sheikh>
{
    string animation = "walk";
    float speed = 0.45f;
    float randomReadingChance = 0.7f;
    float randomWaveChance = 0.9f;
    float minWaitTime = 2f;
    float maxWaitTime = 5.5f;
    float idleMinTime = 2.8f;
    float idleMaxTime = 2.8f;
    float idleTalkingMinTime = 4.2f;

    public Transform[] path;

    Animator anim;
    int i = 0;
    string heigth;
    string width;

    bool switchPath = false;

    public bool IsVisible()
    {
        return anim != null;
    }

    public void Walk()
    {
        if (anim == null)
        {
            var animation = (GameObject)Instantiate(Resources.Load("Animations/Sheikh animation"), transform);
            anim = animation.GetComponent<Animator>();
        }

        // Clears the previous direction's bool before a new one is chosen.
        anim.SetBool(this.animation + " " + heigth + " " + width, false);

        if (i < path.Length)
        {
            transform.DOMove(path[i].position, speed).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(Walk);
            // Directions come from the current position against the target: a target above and to
            // the left gives "walk back left".
            heigth = gameObject.transform.position.y < path[i].position.y ? "back" : "front";
            width = gameObject.transform.position.x > path[i].position.x ? "left" : "right";

            anim.SetBool(animation + " " + heigth + " " + width, true);

            ++i;
            // The pause can only be scheduled after the first waypoint of the forward pass.
            if (i == 1 && !switchPath && Random.Range(0f, 1f) < randomWaveChance)
            {
                StartCoroutine(WaveOrStop(Random.Range(minWaitTime, maxWaitTime),
                    Random.Range(0f, 1f) < randomReadingChance));
            }
        }
        else
        {
            path = path.Reverse().ToArray();
            i = 0;
            switchPath = !switchPath;

            Walk();
        }
    }

    IEnumerator WaveOrStop(float time, bool read)
    {
        yield return new WaitForSeconds(time);
        string name = animation + " " + heigth + " " + width;

        anim.SetBool(name, false);
        transform.DOPause();

        var newState =  read ? "hey" : "idle";
        anim.SetBool(newState, true);
        // A read shows "hey" for 2.8 s; otherwise "idle" lasts 2.8 s plus up to 4.2 s.
        StartCoroutine(ResumeWalking(read ? idleMinTime : idleMaxTime + Random.Range(0f, idleTalkingMinTime), newState, name));
    }

    IEnumerator ResumeWalking(float time, string currentState, string prevState)
    {
        yield return new WaitForSeconds(time);

        anim.SetBool(currentState, false);
        anim.SetBool(prevState, true);
        transform.DOPlay();
    }
}
