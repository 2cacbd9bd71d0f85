/*
 * Plain data: employed and not employed workers, plus when new worker offers appear.
 */
using System;
using System.Collections.Generic;

public class HumanResourcesData
{
    public List<Worker> employedWorkers = new List<Worker>();

    public List<Worker> notEmployedWorkers = new List<Worker>();

    public DateTime timeWhenNewWorkerOffersWillAppear;
}
