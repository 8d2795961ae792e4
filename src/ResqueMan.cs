/*
 * Moves one person model through a small state machine that its owner advances by calling Update
 * with a target point each frame. Start arms a run. Update then turns the man toward the target,
 * plays the run animations and moves him a fixed step per call. Within 16 units on the ground
 * plane, it raises ReachedTarget once with the target as sender, slows him for a second and resets
 * him to his starting point. Die makes him fall and removes the object, or just resets him if he
 * was already stopping.
 */
using UnityEngine;

/// <summary>
/// Класс, реализующий поведение бегущего человечка
/// </summary>
[RequireComponent(typeof(Animation))]
public class ResqueMan
{
    #region Events

    /// <summary>
    /// Событие достижения цели
    /// </summary>
    public event System.EventHandler ReachedTarget;

    #endregion

    #region Enums

    /// <summary>
    /// Тип действия модели
    /// </summary>
    public enum AnimationType
    {
        /// <summary>
        /// Stop is the first member and so the default, which means a new man starts idle; Update
        /// acts only on StartRun, Run, StopRun and Fall.
        /// </summary>
        Stop,
        StarWalk,
        Walk,
        StopWalk,
        StartRun,
        Run,
        StopRun,
        Fall,
        TurnLeft,
        TurnRight
    }
    #endregion

    #region Members

    /// <summary>
    /// Объект
    /// </summary>
    private GameObject manObject;

    /// <summary>
    /// Трансформ объекта
    /// </summary>
    private Transform manObjectTransform;

    /// <summary>
    /// Скорость
    /// </summary>
    private float speed = .5f;

    /// <summary>
    /// Начальная позиция
    /// </summary>
    private Vector3 initialPosition = Vector3.zero;

    /// <summary>
    /// Время начала бега
    /// </summary>
    private float runStartTime;

    /// <summary>
    /// Время остановки
    /// </summary>
    private float runStopTime;

    /// <summary>
    /// Умер ли
    /// </summary>
    private bool isDead;

    /// <summary>
    /// Текущая анимация
    /// </summary>
    private AnimationType curAnimation;

    #endregion

    #region Constructor

    public ResqueMan(GameObject obj)
    {
        manObject = obj;
        // The position at construction is where Reset and the no-argument Update send him back.
        initialPosition = obj.transform.position;
        manObjectTransform = manObject.transform;
        // Sample applies the current animation state to the pose once, without playing it.
        manObject.animation.Sample();
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Обновление
    /// </summary>
    /// <param name="tartget"></param>
    public void Update(Vector3 tartget)
    {
        Vector3 runDirection = Vector3.zero;
        switch (curAnimation)
        {
            case AnimationType.StartRun:
                // Looking at the target at the man's own height turns him only about the vertical
                // axis.
                manObjectTransform.LookAt(new Vector3(tartget.x, manObjectTransform.position.y, tartget.z));
                manObject.animation.CrossFade("run_start");
                runStartTime = Time.time;
                curAnimation = AnimationType.Run;
                break;
            case AnimationType.Run:
                // Holds still for 0.2 s so that run_start can play before movement begins.
                if (Time.time - runStartTime < .2f)
                {
                    break;
                }
                manObjectTransform.LookAt(new Vector3(tartget.x, manObjectTransform.position.y, tartget.z));
                runDirection = tartget - manObjectTransform.position;
                runDirection.y = 0;
                // speed is a fixed step per call, not scaled by frame time, so he moves 0.5 units
                // each frame.
                manObjectTransform.position += runDirection.normalized * speed;
                manObject.animation.CrossFade("run");

                var resquedManPos = manObjectTransform.position;
                resquedManPos.y = 0;
                var check2D = tartget - resquedManPos;
                check2D.y = 0;
                // A squared comparison on the ground plane: coming within 16 units counts as
                // arrival whatever the target's height.
                if (check2D.sqrMagnitude < 16 * 16)
                {
                    if (ReachedTarget != null)
                    {
                        // The target point is passed as the sender, and handlers tell arrivals
                        // apart by it.
                        ReachedTarget(tartget, null);
                    }

                    curAnimation = AnimationType.StopRun;
                    runStopTime = Time.time;
                }

                break;
            case AnimationType.StopRun:
                runDirection = tartget - manObjectTransform.position;
                runDirection.y = 0;
                manObjectTransform.position += runDirection.normalized * speed / 2;
                manObject.animation.Stop("run");
                manObject.animation.CrossFade("run_stop");
                // After one second of slowing, he snaps back to his start and goes idle, so
                // isStarted returns false again.
                if (Time.time - runStopTime > 1f)
                {
                    Reset();
                }
                break;
            case AnimationType.Fall:
                manObject.animation.Stop();
                manObject.animation.Play("fall");
                curAnimation = AnimationType.Stop;
                // Fall is reached only through Die. The object is destroyed 6 seconds later, and
                // the Stop state makes later Update calls do nothing.
                GameObject.Destroy(manObject, 6);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Обновление
    /// </summary>
    public void Update()
    {
        // Arriving back at the start also raises ReachedTarget, with the start point as sender.
        Update(initialPosition);
    }

    /// <summary>
    /// Сброс
    /// </summary>
    public void Reset()
    {
        manObjectTransform.position = initialPosition;
        runStartTime = 0;
        curAnimation = AnimationType.Stop;
        manObject.animation.Stop();
    }

    /// <summary>
    /// Начало бегства
    /// </summary>
    public void Start()
    {
        curAnimation = AnimationType.StartRun;
    }

    public void Start(Vector3 startPoint)
    {
        // Teleports first, so the run begins from startPoint.
        manObjectTransform.position = startPoint;
        curAnimation = ResqueMan.AnimationType.StartRun;
    }

    /// <summary>
    /// Проверка, начали ли бежать
    /// </summary>
    /// <returns></returns>
    public bool isStarted()
    {
        return curAnimation != AnimationType.Stop;
    }

    /// <summary>
    /// Умирание
    /// </summary>
    public void Die()
    {
        // Only the first call has any effect.
        if (isDead)
        {
            return;
        }
        isDead = true;
        // A man who is already stopping is reset instead of falling.
        if (curAnimation == AnimationType.StopRun)
        {
            Reset();
            return;
        }
        else
        {
            curAnimation = AnimationType.Fall;
        }
    }
    #endregion
}
