/*
 * Contract for registering indexed actions and reporting task completion and secondary checks.
 */
using System;

public interface IModuleMeldTasks
{
    void RegisterAnAction(int index, Action action);

    void TaskCompleted();

    void GetResultFromSecondaryCheck(bool secondaryCheck);
}
