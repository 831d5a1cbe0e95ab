/*
 * A load step: ExecuteAsync starts the work and returns a task that completes when it is done.
 */
using System.Threading.Tasks;

public interface IAsyncLoad
{
    Task ExecuteAsync();
}
