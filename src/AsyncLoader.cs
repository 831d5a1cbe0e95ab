/*
 * Queues load tasks and runs them in order, awaiting each before starting the next. Tasks added
 * during the run are reached too, because Count is re-read on each pass, and then the queue is
 * cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AsyncLoader
{
    static List<IAsyncLoad> tasks = new List<IAsyncLoad>();

    public static void AddTask(IAsyncLoad task)
    {
        tasks.Add(task);
    }

    public static async void LoadAsync()
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            await tasks[i].ExecuteAsync();
        }

        Cleanup();
    }

    public static void Cleanup()
    {
        tasks.Clear();
    }
}
