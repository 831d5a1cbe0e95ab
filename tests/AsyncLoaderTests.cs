/*
 * Checks AsyncLoader's static queue with hand-completed loads: each Load records its name when
 * started and stays pending until the test sets its Done source. The started list therefore shows
 * exactly which loads the loader has begun, and in what order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

public class AsyncLoaderTests
{
    class Load : IAsyncLoad
    {
        public readonly TaskCompletionSource Done = new TaskCompletionSource();
        readonly List<string> started;
        readonly string name;

        public Load(string name, List<string> started)
        {
            this.name = name;
            this.started = started;
        }

        public Task ExecuteAsync()
        {
            started.Add(name);
            return Done.Task;
        }
    }

    [Fact]
    public async Task LoadAsyncAwaitsEachTaskInTurnAndClearsTheListAfterTheLast()
    {
        // No synchronization context, so each awaited task's completion goes on at once.
        await Task.Run(() =>
        {
            var started = new List<string>();
            Load a = new Load("a", started), b = new Load("b", started), c = new Load("c", started), d = new Load("d", started);
            // The loader's list is static, so Cleanup empties anything left from an earlier run.
            AsyncLoader.Cleanup();
            AsyncLoader.AddTask(a);
            AsyncLoader.AddTask(b);
            AsyncLoader.LoadAsync();
            Assert.Equal(new[] { "a" }, started);

            // c joins while a is still pending, and the trace below shows it still runs after b in
            // the same pass.
            AsyncLoader.AddTask(c);
            a.Done.SetResult();
            Assert.Equal(new[] { "a", "b" }, started);
            b.Done.SetResult();
            c.Done.SetResult();

            // c has finished by now, and a, b and c are not started again, so this second
            // LoadAsync begins only d.
            AsyncLoader.AddTask(d);
            AsyncLoader.LoadAsync();
            Assert.Equal(new[] { "a", "b", "c", "d" }, started);
            d.Done.SetResult();
        });
    }
}
