/*
 * Base for list entries that rebuild themselves when given a new position: setting index to a
 * different value records the old one, renames the GameObject to the number and immediately runs
 * Clear, then OnInitItem.
 */
using UnityEngine;

public abstract class UIListItem : MonoBehaviour
{
    protected int mOldIndex = -1;
    protected int mIndex = -1;
    protected Transform mTran;
    protected bool mChanged;

    public bool isDynamicItemSize;
    public UIListView mListParent;
    public abstract void OnInitItem();

    public Transform tran
    {
        get
        {
            if (mTran == null) mTran = transform;
            return mTran;
        }
    }

    public int index
    {
        get
        {
            return mIndex;
        }
        set
        {
            if (mIndex != value)
            {
                mOldIndex = mIndex;
                mIndex = value;
                name = mIndex.ToString();
                mChanged = true;
                MakeChange();
            }
        }
    }

    public virtual void Clear() { }

    public virtual int GetWidthOrHeight()
    {
        return 0;
	}

	public void MakeChange()
	{
		// The flag is reset after the rebuild, so calling this again without a new index does
		// nothing.
		if (mChanged)
		{
			Clear();
            OnInitItem();
			mChanged = false;
		}
	}
}
