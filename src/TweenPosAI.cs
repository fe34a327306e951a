/*
 * Walks the local position through the points in _List at speed units per second. After the last
 * point it jumps back to the position it had at Awake and starts again from the first point.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenPosAI : MonoBehaviour
{
    public List<Vector3> _List = new List<Vector3>();
    public float speed = 1f;

    /// <summary>
    /// Starts at -1 and is set to 0 by PlayAnim in Start, so Update reads index 0 from its first
    /// frame.
    /// </summary>
    private int _curIndex = -1;

    private Vector3 _from;
    void Awake()
    {
        _from = gameObject.transform.localPosition;
        SendEventManager.GetInstance()._GameChangeHandler += new GameChangeHandler(OnGameChangeHandler);
    }

    void OnDestroy()
    {
        SendEventManager.GetInstance()._GameChangeHandler -= OnGameChangeHandler;
    }
    void Start()
    {
        PlayAnim();
    }

    void OnGameChangeHandler(object obj, GameEventArgs e)
    {
        if (this == null || this.gameObject == null || !this.gameObject.activeInHierarchy)
        {
            return;
        }
    }
    private void PlayAnim()
    {
        if (_curIndex < 0)
            _curIndex = 0;
    }

    void Update()
    {
        float moveSpeed = speed * Time.deltaTime;
        gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, _List[_curIndex], moveSpeed);

        // Exact equality works because MoveTowards returns the target itself once it is within one
        // step.
        if (gameObject.transform.localPosition == _List[_curIndex])
        {
            if (_curIndex == _List.Count - 1)
            {
                // After the last point the object snaps back to _from instead of moving there.
                gameObject.transform.localPosition = _from;
                _curIndex = 0;
                return;
            }
            ++_curIndex;
        }
    }
}
