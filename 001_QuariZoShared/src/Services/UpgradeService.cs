/*
 * Checks for a newer version, can run an online update, and raises UpgradeAvailable through the
 * parameterless delegate declared beside the interface.
 */
using System.Threading.Tasks;

namespace QuariZo.Shared.Services
{
    public interface IUpgradeService
    {
        bool IsEnabled { get; set; }

        string NewVersionNumber { get; }

        Task<bool> CheckUpdateAsync();

        Task PerformOnlineUpdateIfRequiredAsync();

        void OnUpgrageAvailableChanged();

        event UpgradeAvailableEvent UpgradeAvailable;
    }

    public delegate void UpgradeAvailableEvent();
}
