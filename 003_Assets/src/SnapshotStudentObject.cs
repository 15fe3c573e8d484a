/*
 * Plain data object that pairs a student's integer id with a list of parameter strings; both can
 * be set after construction.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections.Generic;

public class SnapshotStudentObject
{
    public SnapshotStudentObject(Student student)
    {

    }

    public SnapshotStudentObject(int id, List<string> parameters)
    {
        Id = id;
        Parameters = parameters;
    }

    public int Id { get; set; }

    public List<string> Parameters { get; set; }

}
