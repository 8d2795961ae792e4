/*
 * Recognises one- or two-stroke touch swipes begun near the screen centre and turns them into
 * helicopter control changes plus public events. Update feeds each current touch into a four-state
 * machine. A touch beginning in the zone arms it, and a first stroke longer than 75 pixels picks a
 * direction from the slides table. Turning away from that direction opens a second stroke,
 * measured from the last point that still matched. On release the chosen behaviors run only while
 * the player helicopter's Energy equals MaxEnergy, and each behavior sets Energy to 0, so later
 * gestures do nothing until Energy is full again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class GuiSlideAnalyser
{
    /// <summary>
    /// PreFirst tracks a finger not yet 75 pixels from its start; First follows a matched stroke;
    /// Second waits for the lift after the stroke turned.
    /// </summary>
    private enum SlideState { None, PreFirst, First, Second }

    private class SlideEvent
    {
        public Vector2 Vector;
        public SlideBehavior Behavior;
    }

    private delegate void SlideBehavior();

    /// <summary>
    /// Used as a length in screen pixels, divided by 100 as the direction tolerance in
    /// CompareVectors, and as the ray length in world units for the down behavior.
    /// </summary>
    private const float MinSlideDistance = 75f;

    /// <summary>
    /// The second stroke runs from middleSlide, the last point still on the first direction, to
    /// endSlide, where the finger lifted.
    /// </summary>
    private Vector2 beginSlide;
    private Vector2 middleSlide;
    private Vector2 endSlide;
    /// <summary>
    /// After PreFirst only touches with this id advance the state, so other fingers cannot end or
    /// redirect a gesture.
    /// </summary>
    private int fingerId;

    private SlideState state;

    private readonly List<SlideEvent> slides;
    private SlideEvent firstSlide;

    //--------------- Public events ------------------
    public event EventHandler SlideLeft;
    public event EventHandler SlideRight;
    public event EventHandler SlideDown;
    public event EventHandler SlideUp;
    //------------------------------------------------

    public bool Enabled;

    public GuiSlideAnalyser()
    {
        state = SlideState.None;

        // Entries are 90 degrees apart and the tolerance is about 44 degrees, so a heading matches
        // at most one of them.
        slides = new List<SlideEvent>
                     {
                         new SlideEvent {
                             Vector = -Vector2.right,
                             Behavior =                              
                                 delegate
                                     {
                                          Helicopter playerHelicopter = PlayerFactory.GetMineHelicopter();
                                          // Clearing Energy makes the MaxEnergy check in the
                                          // update methods fail until Energy is full again.
                                          playerHelicopter.PhysicsControlAxis.CalmSpeed = 3f;
                                          playerHelicopter.PhysicsControlAxis.Rotation = -13f;
                                          playerHelicopter.HelicopterInfo.Energy = 0f;
                                          
                                          if (SlideLeft != null)
                                              SlideLeft(this, new EventArgs());
                                     }
                         },

                         new SlideEvent {
                             Vector = Vector2.right,
                             Behavior =
                                 delegate
                                     {
                                         Helicopter playerHelicopter = PlayerFactory.GetMineHelicopter();
                                         playerHelicopter.PhysicsControlAxis.CalmSpeed = 3f;
                                         playerHelicopter.PhysicsControlAxis.Rotation = 13f;
                                         playerHelicopter.HelicopterInfo.Energy = 0f;
                                         
                                         if (SlideRight != null)
                                             SlideRight(this, new EventArgs());
                                     }
                         },

                         new SlideEvent {
                             Vector = -Vector2.up,
                             Behavior =
                                 delegate
                                     {
                                         Helicopter playerHelicopter = PlayerFactory.GetMineHelicopter();

                                         RaycastHit[] hits = Physics.RaycastAll(playerHelicopter.Model.Body.position,
                                                                                Vector3.down, MinSlideDistance);

                                         bool ignor = true;
                                         foreach (RaycastHit hit in hits)
                                         {
                                             // Uses the first layer-4 hit in the returned array
                                             // and scales descent by its distance, e.g. a hit 30
                                             // units below gives -30*7/75 = -2.8.
                                             if (hit.collider.gameObject.layer == 4)
                                             {
                                                 playerHelicopter.PhysicsControlAxis.CalmSpeed = 3f;
                                                 playerHelicopter.PhysicsControlAxis.Vertical = -hit.distance*7f/MinSlideDistance;
                                                 playerHelicopter.HelicopterInfo.Energy = 0f;
                                                 ignor = false;

                                                 break;
                                             }
                                         }

                                         // SlideDown is raised only here; with a layer-4 hit
                                         // below, the controls change without the event.
                                         if (ignor)
                                         {
                                             playerHelicopter.PhysicsControlAxis.CalmSpeed = 3f;
                                             playerHelicopter.PhysicsControlAxis.Vertical = -10f;
                                             playerHelicopter.HelicopterInfo.Energy = 0f;
                                             
                                             if (SlideDown != null)
                                                 SlideDown(this, new EventArgs());    
                                         }
                                         
                                         
                                     }
                         },

                         new SlideEvent {
                             Vector = Vector2.up,
                             Behavior =
                                 delegate
                                     {
                                          Helicopter playerHelicopter = PlayerFactory.GetMineHelicopter();
                                          playerHelicopter.PhysicsControlAxis.CalmSpeed = 3f;
                                          playerHelicopter.PhysicsControlAxis.Vertical = 10f;
                                          playerHelicopter.HelicopterInfo.Energy = 0f;

                                          if (SlideUp != null)
                                              SlideUp(this, new EventArgs());
                                     }
                         }
                     };
    }

    public void Update()
    {
        // Disabling keeps the state, so a gesture in progress carries on when Enabled is set
        // again.
        if (!Enabled)
            return;

        // A handler may change state mid-loop, so a later touch in the same frame is handled by
        // the new state.
        foreach (Touch touch in Input.touches)
        {
            switch (state)
            {
                case SlideState.None:
                    UpdateNoneState(touch);
                    break;

                case SlideState.PreFirst:
                    UpdatePreFirstState(touch);
                    break;

                case SlideState.First:
                    UpdateFirstState(touch);
                    break;

                case SlideState.Second:
                    UpdateSecondState(touch);
                    break;
            }
        }
    }

    private void UpdateSecondState(Touch touch)
    {
        // Moves are ignored here, so the second stroke is judged only by where the tracked finger
        // lifts.
        if (touch.phase == TouchPhase.Ended && touch.fingerId == fingerId)
        {
            state = SlideState.None;

            endSlide = touch.position;

            bool b = false;
            // A second stroke of 75 pixels or less, or one matching no direction, counts as none
            // and the first behavior runs alone.
            if (Vector2.Distance(middleSlide, endSlide) > MinSlideDistance)
            {
                Vector2 endVector = (endSlide - middleSlide).normalized;

                foreach (var slide in slides)
                    if (CompareVectors(endVector, slide.Vector))
                    {
                        b = true;
                        Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterInfo playerHelicopterInfo = 
                            PlayerFactory.GetMineHelicopter().HelicopterInfo;

                        // Both behaviors run in order, so the second overwrites shared properties,
                        // e.g. left then right leaves Rotation at 13; below full Energy neither
                        // runs.
                        if (playerHelicopterInfo.Energy == playerHelicopterInfo.MaxEnergy)
                        {
                            firstSlide.Behavior();
                            slide.Behavior();
                        }

                        break;
                    }
            }

            if (!b)
            {
                Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterInfo playerHelicopterInfo =
                    PlayerFactory.GetMineHelicopter().HelicopterInfo;

                if (playerHelicopterInfo.Energy == playerHelicopterInfo.MaxEnergy)
                {
                    firstSlide.Behavior();    
                }
            }
        }
    }

    private void UpdateFirstState(Touch touch)
    {
        //----- Find out if first event if its still works
        if (touch.phase == TouchPhase.Moved && touch.fingerId == fingerId)
        {
            // Heading is measured from the touch's start, not the previous point, so a gradual
            // curve is tolerated until the overall direction drifts out of tolerance.
            Vector2 currentSlide = (touch.position - beginSlide).normalized;

            if (CompareVectors(firstSlide.Vector, currentSlide))
            {
                middleSlide = touch.position;
            }
            else
            {
                // middleSlide keeps the last point that still matched and becomes the origin of
                // the second stroke.
                state = SlideState.Second;
            }
        }

        //--- Vector two events are still the same
        if (touch.phase == TouchPhase.Ended && touch.fingerId == fingerId)
        {
            Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterInfo playerHelicopterInfo = 
                    PlayerFactory.GetMineHelicopter().HelicopterInfo;

            if (playerHelicopterInfo.Energy == playerHelicopterInfo.MaxEnergy)
            {
                firstSlide.Behavior();
            }

            state = SlideState.None;
        }
    }

    private void UpdatePreFirstState(Touch touch)
    {
        if (touch.phase == TouchPhase.Moved && touch.fingerId == fingerId)
        {
            middleSlide = touch.position;

            // A lift before the finger passes 75 pixels abandons the gesture without running
            // anything.
            if (Vector2.Distance(beginSlide, middleSlide) > MinSlideDistance)
            {
                bool b = false;

                Vector2 firstVector = (middleSlide - beginSlide).normalized;

                foreach (var slide in slides)
                {
                    if (CompareVectors(firstVector, slide.Vector))
                    {
                        firstSlide = slide;
                        state = SlideState.First;

                        b = true;
                        break;
                    }
                }

                // A diagonal heading cancels the gesture, e.g. at 45 degrees the unit vector is
                // about 0.765 from both neighbours, above the 0.75 tolerance.
                if (!b)
                    state = SlideState.None;    
            }
        }
        if (touch.phase == TouchPhase.Ended && touch.fingerId == fingerId)
        {
            state = SlideState.None;
        }
    }

    private void UpdateNoneState(Touch touch)
    {
        // Any finger may start a gesture, but only while none is being tracked.
        if (touch.phase == TouchPhase.Began && CheckZone(touch.position))
        {
            state = SlideState.PreFirst;
            beginSlide = touch.position;
            fingerId = touch.fingerId;
        }
    }

    private static bool CheckZone(Vector2 point)
    {
        // The zone joins a circle of radius 35% of screen height with a band 16.7% of the width
        // either side of the centre line; on 1920x1080, (1200, 50) is inside since 240 < 320.6,
        // while (1400, 100) is 440 off horizontally and about 622 from centre.
        Vector2 center = new Vector2(Screen.width*0.5f, Screen.height*0.5f);
        float r = Screen.height*0.35f;
        float w = Screen.width*0.167f;

        if (Vector2.Distance(point, center) < r || Mathf.Abs(center.x - point.x) < w) 
            return true;

        return false;
    }

    private static bool CompareVectors(Vector2 a, Vector2 b)
    {
        // For unit vectors the distance is 2·sin(angle/2), so under 0.75 means an angle below
        // about 44 degrees.
        if (Vector2.Distance(a, b) < MinSlideDistance/100)
            return true;

        return false;
    }
}
