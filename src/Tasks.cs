/*
 * Runs a timed build-task system: it generates a set of random tasks from the most expensive cars,
 * lets the player accept one, counts matching cars built, and pays money and sometimes crystals
 * when the target is reached. All persistent state lives in the TasksData held by Player, and the
 * read-only properties at the bottom forward to it, so Start must assign data before anything else
 * runs. Each state change is followed by SaveTasks. Coroutines end an accepted task when its time
 * runs out and end the waiting period, after which a new set is generated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using Assets.Scripts.Production_line.OfflineIncome;


public class Tasks : Singleton<Tasks>
{
	[HideInInspector]
	public float timeForNewTasksToBeAvailableInHours = 6;
	[HideInInspector]
	public int priceInCrystalsToSkipWaiting = 5;
	[HideInInspector]
	public int numberOfTasksToSelectFrom = 3;
	/// <summary>
	/// The reward multiplier per car is drawn between this value and the next one.
	/// </summary>
	private float howManyTimesPriceOfProductionWillBeEarned = 10;
	private float howManyTimesPriceOfProductionWillBeEarned2 = 37.5f;
	TasksData data;

	public void OnInstantiateSelectTaskPanel()
	{
		// Tasks are regenerated when none exist yet or when they are older than
		// timeForNewTasksToBeAvailableInHours.
		if (tasksToSelectFrom == null || TasksToSelectAreTooOld())
			CreateNewTasks();
	}

	void Start()
	{
		try
		{
			// If reading the saved data throws, a fresh TasksData is created and saved instead.
			data = Player.Instance.tasksData;
		}
		catch
		{
            data = new TasksData();
			Player.Instance.SaveTasks(data);
		}

		// A task selected in an earlier session gets its timeout restarted only after the offline
		// income panel closes or is skipped.
		EventManager.AddListener("offlineIncomePanelWasClosedOrNotShown", OnStart);
	}

	void OnStart()
	{
		try
		{
			if (state == TasksState.Selected)
			{
				// Remaining time can be negative if the deadline passed while the game was closed,
				// so it is clamped to 0 and the failure coroutine runs without waiting.
				double timeTaskTimeLeft = GetTaskTimeLeft(false);
				StartCoroutine(TaskWasNotCompleted((float)(timeTaskTimeLeft > 0 ? timeTaskTimeLeft : 0), data.selectedTask));
			}
		}
		catch
		{
			data = new TasksData();
			Player.Instance.SaveTasks(data);
		}
	}

	private void CreateNewTasks()
	{
		// set the time for creating new tasks
		data.timeWhenTasksWereCreated = Player.DateTimeUtcNow();

		// delete tasks to select from
		if (tasksToSelectFrom != null)
			tasksToSelectFrom.Clear();
		else
			data.tasksToSelectFrom = new List<Task>();
		
		// select tasks according to most expensive cars 
		int numberOfCars = 2;
		// Each task picks one of these cars at random, so several tasks can use the same car.
		List<CarInformation> mostExpensiveCars = Production.Instance.GetMostExpensiveCars(numberOfCars);

		for (int i = 0; i < numberOfTasksToSelectFrom; i++)
			CreateTask(mostExpensiveCars, i);

		Player.Instance.SaveTasks(data);
	}

	private bool TasksToSelectAreTooOld()
	{
		return (Player.DateTimeUtcNow() - timeWhenTasksWereCreated).TotalHours > timeForNewTasksToBeAvailableInHours;
	}

	private void CreateTask(List<CarInformation> selectedCars, int taskIndex)
	{
		// get task car and its information

		CarInformation taskCar = selectedCars[UnityEngine.Random.Range(0, selectedCars.Count)];
		int id = taskCar.id;
		string carType = Production.Instance.GetHumanizedCarType(taskCar);
		
		// declare number of cars to build

		int min = 5 * (taskIndex + 1);
		int max = min + 5;
		int numberOfCarsToBuild = UnityEngine.Random.Range(min, max + 1);

		// declare time of task

		float timeToComplete = taskCar.GetCarConstructionTime() * numberOfCarsToBuild * 1.5f;
		
		
		if(Testing.Instance != null)
		{
			if(Testing.Instance.shorterTime == true)
			{
				timeToComplete = timeToComplete / 125;
			}
		}
		

		// declare price of task

		float priceOfCarMaterials = taskCar.GetPriceOfMaterials();
		// Example: materials cost 100, the multiplier is 20, and 10 cars are built, giving 20000.
		int priceMoney = Convert.ToInt32(priceOfCarMaterials * UnityEngine.Random.Range(howManyTimesPriceOfProductionWillBeEarned, howManyTimesPriceOfProductionWillBeEarned2) * numberOfCarsToBuild);
		int priceCrystals = 0;

		float isCrystalReward = UnityEngine.Random.Range(0f, 1f);
		// About a 5% chance; the integer Range(5, 10) yields 5 to 9 crystals.
		if (isCrystalReward <= 0.05f)
			priceCrystals = UnityEngine.Random.Range(5, 10);

		tasksToSelectFrom.Add(new Task(id, carType, numberOfCarsToBuild, timeToComplete, priceMoney, priceCrystals));
	}

	public void CarWasBuilt(CarType carType)
	{
		CarWasBuilt(Production.Instance.cars.First(cI => cI.carType == carType));
	}

	public void CarWasBuilt(CarInformation taskCar)
	{
		if (selectedTask != null)
		{
			// Cars of other types do not count, but the data is still saved.
			if (selectedTask.carId == taskCar.id)
			{
				data.numberOfCarsBuilt = data.numberOfCarsBuilt + 1;

				// Equality is used, so completion happens exactly when the counter reaches the
				// target.
				if (numberOfCarsBuilt == selectedTask.numberOfCarsToBuild)
					TaskWasCompleted();
			}

			Player.Instance.SaveTasks(data);
		}
	}

	private void TaskWasCompleted()
	{
		// give player credits and crystals
        PaymentAnimation.Instance.DoNotShowNextAnimation();
		Player.AddMoney(selectedTask.priceMoney);
        PaymentAnimation.Instance.DoNotShowNextAnimation();
		Player.AddCrystals(selectedTask.priceCrystals, AnalyticsEvents.SourceOfCrystalEarnings.Tasks);

        AddMessage();

		// task has ended

		TaskEnded();
		Achievements.Instance.AddAmountToAchievement(1,AchievementType.Task);
		Sounds.Instance.PlaySound(SoundName.TaskCompleted);
	}

	private void AddMessage()
	{
		string mailText = "Zadanie wykonane. Otrzymałeś ";
		bool changeMoney = selectedTask.priceMoney > 0;
		bool changeCrystals = selectedTask.priceCrystals > 0;
		List<String> strings = new List<string>();

		
		if (changeMoney == true)
		{
			strings.Add(DisplayedAmount.GetDisplayedAmount(selectedTask.priceMoney)
			+ " " + Sprites.moneySprite);
		}
		if (changeCrystals == true)
		{
			strings.Add(DisplayedAmount.GetDisplayedAmount(selectedTask.priceCrystals)
			+ " " + Sprites.crystalsSprite);
		}

		// Appends the digits 1..count to the key. With both rewards the key ends in "12", and the
		// translation's /1/ and /2/ placeholders receive the money and crystal strings. With
		// crystals only, /1/ receives the crystal string.
		for (int i = 1; i <= strings.Count; i++) {
			mailText += i;
		}

		mailText = I2.Loc.LocalizationManager.GetTextTranslation(mailText);

		for (int i = 1; i <= strings.Count; i++) {
			mailText = mailText.Replace("/" + i + "/", strings[i - 1]);
		}

		Mailbox.Instance.AddMessage(mailText);
	}

	public void AcceptTask(Task acceptedTask)
	{
		data.state = TasksState.Selected;
		data.selectedTask = acceptedTask;

        selectedTask.Start();
		StartCoroutine(TaskWasNotCompleted(acceptedTask.time, selectedTask));
        PanelManager.Instance.TryToRefreshPanel(Panel.SelectTask);
		Player.Instance.SaveTasks(data);
	}

	public IEnumerator TaskWasNotCompleted(float time, Task task)
	{
		yield return new WaitForSeconds(time);
		// Reference comparison makes a stale coroutine do nothing once its task has been completed
		// or replaced.
		if (task == selectedTask)
		{
			Mailbox.Instance.AddMessage(I2.Loc.LocalizationManager.GetTextTranslation("Niestety, zadanie nie zostało wykonane"));
			TaskEnded();
            Sounds.Instance.PlaySound(SoundName.TaskFailed);
		}
	}

	void TaskEnded()
	{
		data.numberOfCarsBuilt = 0;
		data.selectedTask = null;
		data.state = TasksState.WaitingForNewTask;
		data.timeWhenNewTasksWillBeAvailable = Player.DateTimeUtcNow().AddHours(timeForNewTasksToBeAvailableInHours);
		// The wait always equals the configured hours; for example, 6 h gives 21600 s.
		StartCoroutine(CheckIfWaitingTimeWasFinished((float)(timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds));
		PanelManager.Instance.TryToRefreshPanel(Panel.TaskSelected);
		Player.Instance.SaveTasks(data);
	}

	public void ChangeTasks()
	{
		CreateNewTasks();
        PanelManager.Instance.TryToRefreshPanel(Panel.SelectTask);
		StartCoroutine(TasksPanel.Instance.PlayReplaceTasksAnimation());
	}

	public double GetTaskTimeLeft(bool taskTimeLeftUseOffline)
	{
		// With the flag set, the saved offline time is added to the seconds left until FinishTime.
		if (state == TasksState.Selected)
			return (data.selectedTask.FinishTime() - Player.DateTimeUtcNow()).TotalSeconds
				+ (taskTimeLeftUseOffline ? SaveGame.Instance.GetOfflineTime() : 0);
		else
			return 0;
	}
	
	private IEnumerator CheckIfWaitingTimeWasFinished(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// Both state and clock are rechecked because the coroutine may outlive the wait it was
		// started for.
		if(state == TasksState.WaitingForNewTask && timeWhenNewTasksWillBeAvailable < Player.DateTimeUtcNow())
			NewTasksAreAvailable(true);
	}

	public void NewTasksAreAvailable(bool refreshPanel = true)
	{
		data.state = TasksState.NotSelected;
		CreateNewTasks();
		if (refreshPanel == true)
			PanelManager.Instance.TryToRefreshPanel(Panel.WaitingForNewTask);
	}
	
	/// <summary>
	/// These forward to data, so they fail before Start has assigned it.
	/// </summary>
	private DateTime timeWhenTasksWereCreated { get { return data.timeWhenTasksWereCreated; } }
	[HideInInspector]
	public TasksState state { get { return data.state; } }
	[HideInInspector]
	public List<Task> tasksToSelectFrom { get { return data.tasksToSelectFrom; } }
	[HideInInspector]
	public Task selectedTask { get { return data.selectedTask; } }
	[HideInInspector]
	public int numberOfCarsBuilt { get { return data.numberOfCarsBuilt; } }
	[HideInInspector]
	public DateTime timeWhenNewTasksWillBeAvailable { get { return data.timeWhenNewTasksWillBeAvailable; } }

}
