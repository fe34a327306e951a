/*
 * Spawns one copy of _Prefab under the child named "point" the first time an object whose root is
 * tagged "Car" enters this trigger. Start switches the collider on, and the trigger callback
 * creates the box and then switches the collider off, so later entries spawn nothing more.
 */
using UnityEngine;

public class DynamicBoxAI : MonoBehaviour
{
    /// <summary>
    /// 自身的Collider组件
    /// </summary>
    private Collider _ThisCollider;
    /// <summary>
    /// 需要创建的Box
    /// </summary>
    public Transform _Prefab;
    /// <summary>
    /// 父节点
    /// </summary>
    private Transform _ParentPoint;
    // Use this for initialization
    void Start()
    {
        // Looked up once at start; if no such child is found, the box is still created but left at
        // the scene root with the prefab's own transform.
        _ParentPoint = UITools.GetChildComponent<Transform>(gameObject, "point", false);

        _ThisCollider = gameObject.GetComponent<Collider>();

        if (_ThisCollider != null)
        {
            _ThisCollider.enabled = true;
        }
    }
    /// <summary>
    /// 碰撞触发回调
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // The tag of the hierarchy root is checked, so a hit on any child collider of the car
        // counts.
        if (other.transform.root.tag == "Car")
        {
            OnCreateBox();

            //赛车碰撞进来后，则关闭触发器功能enabled置为false
            if (_ThisCollider != null)
            {
                _ThisCollider.enabled = false;
            }
        }
    }
    /// <summary>
    /// 创建新的对象
    /// </summary>
    private void OnCreateBox()
    {
        GameObject newObj = GameObject.Instantiate(_Prefab.gameObject);

        if (newObj != null && _ParentPoint != null)
        {
            Transform newTrans = newObj.transform;
            // Local values are reset after parenting so the box sits exactly on the point,
            // unrotated and at unit scale.
            newTrans.parent = _ParentPoint;
            newTrans.localPosition = Vector3.zero;
            newTrans.localRotation = Quaternion.identity;
            newTrans.localScale = Vector3.one;
        }
    }
}
