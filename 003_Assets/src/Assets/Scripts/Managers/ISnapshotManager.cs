/*
 * Contract taking spec identifiers and the EndGameReport at lecture end.
 */
using ScenarioManagerLibrary;
using System.Collections.Generic;

namespace Assets.Scripts.Managers
{
    public interface ISnapshotManager
    {
        void OnLectureEnd(List<string> specIds, EndGameReport lectureResult);
    }
}
