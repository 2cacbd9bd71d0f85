/*
 * Saved tasks state: selected task, offers, cars built and two offer dates.
 */
using System;
using System.Collections.Generic;

public class TasksData
{
    public TasksState state;
    public Task selectedTask;
    public List<Task> tasksToSelectFrom;
    public int numberOfCarsBuilt;
    public DateTime timeWhenTasksWereCreated;
    public DateTime timeWhenNewTasksWillBeAvailable;
}
