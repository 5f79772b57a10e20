/// <summary>
/// Contract for a module's logic: taking a GameMaster, handling check and show-all, restoring
/// selections, scene-unload cleanup, pausing sound and hiding.
/// </summary>
public interface IInteractiveModuleLogic
{
    void PassGameMaster(GameMaster gameMaster);
    bool Check(bool isCheckPressed);
    void ShowAll(bool isShowAllPressed);

    bool ShouldCheckReActivate();

    void ReInstatePlayerSelections();

    void TasksToStopWhenSceneUnloads();

    Modules ReturnModuleType();

    void SecondarySoundWantsMainTrackToPause();

    void HideThisTask();
}
