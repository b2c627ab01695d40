/*
 * Base class for a tree of addons that run and finalize in a fixed order. Awake links each addon
 * to its parents, taken from the inspector list and the parent transform. Run waits for a call
 * from every parent and applies modifier children. It then does the addon's own work, or, if an
 * independent condition fails, skips straight to running its normal children. Once those children
 * report back through ChildFinished, or at once if there are none, FinalizeAddon applies the
 * result and notifies each parent.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Addon : MonoBehaviour 
{
    public AddonType type;
    public List<Addon> parents = new List<Addon>();
    private List<Addon> _children = new List<Addon>();
    private bool _independentConditionsFailed = false;
    private int _runCalls = 0;
    private int _childrenFinished = 0;
    private ThresholdEvent _childrenFinishedCounter = new ThresholdEvent();

    public void Run()
    {
        // Run proceeds only on the call that matches the parent count: with two parents the first
        // call returns and the second runs, and with no parents the first call runs.
        _runCalls++;
        if (_runCalls < parents.Count)
            return;

        _runCalls = 0;
        RunModifiers();

        if (CheckIndependentConditions())
        {
            _independentConditionsFailed = false;
            OnRunAddon();
        }
        else
        {
            _independentConditionsFailed = true;
            // Skipping OnRunAddon still completes, so children and the finalize chain still
            // proceed.
            RunComplete();
        }
    }

    public bool CheckCondition()
    {
        // Modifiers run here as well, so checking a condition also applies them.
        RunModifiers();
        if (!CheckIndependentConditions())
            return false;
        return OnCheckCondition();
    }

    public abstract void OnRunAddon();

    public void RunComplete()
    {
        RunRemainingChildAddons();
    }

    public void ChildFinished()
    {
        _childrenFinished++;
        // Finalizes once every child that runs has reported; condition children are only checked
        // and never report. The counter is reset in FinalizeAddon so the graph can run again.
        if(_childrenFinished == _children.FindAll(c => c.type == AddonType.Normal || c.type == AddonType.Modifier).Count)
        {
            FinalizeAddon();
        }
    }

    public void FinalizeAddon()
    {
        _childrenFinished = 0;
        // Dependent conditions are checked only now, after the children finished; OnFinalize is
        // skipped if either kind failed, but parents are still notified.
        if (!_independentConditionsFailed && CheckDependentConditions())
            OnFinalize();
        foreach (Addon parent in parents)
            parent.ChildFinished();
    }

    public virtual void OnFinalize()
    {

    }

    public virtual bool OnCheckCondition()
    {
        return true;
    }

    public void AddChild(Addon child)
    {
        _children.Add(child);
    }

    public void GetAncestorAddonsOfType<T>(List<Addon> parentList) where T : Addon
    {
        foreach (Addon parent in parents)
        {
            if (parent is T)
            {
                // An ancestor already collected is skipped together with its own ancestors.
                if (parentList.Contains(parent)) continue;
                parentList.Add(parent);
            }
            parent.GetAncestorAddonsOfType<T>(parentList);
        }
    }

    public T GetAncestorAddonOfType<T>() where T : Addon
    {
        foreach (Addon parent in parents)
        {
            if (parent is T)
                return (T)parent;
            var returnFromParent = parent.GetAncestorAddonOfType<T>();
            // Depth-first: a parent's whole ancestry is searched before the next parent in the
            // list.
            if (returnFromParent)
                return returnFromParent;
        }
        return null;
    }

    private void RunModifiers()
    {
        foreach (Addon child in _children)
        {
            if (child.type == AddonType.Modifier)
                child.Run();
        }
    }

    private bool CheckIndependentConditions()
    {
        foreach (Addon child in _children)
        {
            if (child.type == AddonType.IndependentCondition)
            {
                if (!child.CheckCondition())
                    return false;
            }
        }
        return true;
    }

    private bool CheckDependentConditions()
    {
        foreach (Addon child in _children)
        {
            if (child.type == AddonType.DependentCondition)
            {
                if (!child.CheckCondition())
                    return false;
            }
        }
        return true;
    }

    private void RunRemainingChildAddons()
    {
        int numberOfAddonsRun = 0;

        foreach (Addon child in _children)
        {
            if (child.type == AddonType.Normal)
            {
                child.Run();
                numberOfAddonsRun++;
            }
        }

        // With no normal children nothing would call ChildFinished, so the addon finalizes itself.
        if (numberOfAddonsRun < 1)
            FinalizeAddon();
    }

    private void InitializeParents()
    {
        foreach (Addon parent in parents)
        {
            parent.AddChild(this);
        }
    }

    #region Unity Functions
    void Awake()
    {
        if(transform.parent)
        {
            Addon parentAddon = transform.parent.GetComponent<Addon>();
            if (parentAddon && !parents.Contains(parentAddon))
                parents.Add(parentAddon);
        }
        _childrenFinishedCounter.callback = FinalizeAddon;
        InitializeParents();
    }
    #endregion
}
