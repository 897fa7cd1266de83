/*
 * Binds one email address and its verification flag for the UI and forwards checks and new
 * verification requests to IEmailVerifyFacade, always passing the stored common name. After a
 * request is sent, the resend flag is cleared and a one-shot timer sets it back to true ten
 * seconds later. Each setter raises PropertyChanged, so facade results and timer callbacks reach
 * bound views.
 */
using System;
using System.Threading.Tasks;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Request;

namespace QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo;

public class EmailToVerifyViewModel : ObservableObject, IDisposable
{
    private readonly string               _commonName;
    private readonly IEmailVerifyFacade   _emailVerifyFacade;
    private          string               _email;
    private          bool                 _isVerified;
    private          bool                 _resentEmailVerifyReqIsEnabled;
    /// <summary>
    /// Built with only a callback, so it stays idle until Change arms it; its callback runs on a
    /// thread-pool thread.
    /// </summary>
    private          System.Threading.Timer _disableGenerateEmailVerifyRequestTimer;

    public EmailToVerifyViewModel(string email, bool isVerified, string commonName, IEmailVerifyFacade emailVerifyFacade)
    {
        _emailVerifyFacade = emailVerifyFacade;
        _commonName        = commonName;
        Email              = email;
        IsVerified         = isVerified;

        _disableGenerateEmailVerifyRequestTimer = new (_ => ResentEmailVerifyReqIsEnabled = true);
    }

    public string Email
    {
        get => _email;
        set
        {
            _email = value;
            OnPropertyChanged(nameof(Email));
        }
    }

    public bool IsVerified
    {
        get => _isVerified;
        set
        {
            _isVerified = value;
            OnPropertyChanged(nameof(IsVerified));
        }
    }

    /// <summary>
    /// Starts false and only becomes true when the timer fires, so resending is unavailable until a
    /// request has been made and ten seconds have passed.
    /// </summary>
    public  bool ResentEmailVerifyReqIsEnabled
    {
        get => _resentEmailVerifyReqIsEnabled;
        set
        {
            _resentEmailVerifyReqIsEnabled = value;
            OnPropertyChanged(nameof(ResentEmailVerifyReqIsEnabled));
        }
    }

    public async Task CheckIsVerifiedAsync()
    {
        IsVerified = await _emailVerifyFacade.IsEmailVerifiedAsync(Email, _commonName);
    }

    public async Task CreateEmailVerifyRequestAsync()
    {
        await _emailVerifyFacade.CreateEmailVerifyRequestAsync(Email, _commonName);

        // The timer is armed only after the facade call finishes; if that call throws, the timer
        // stays unarmed and the flag keeps its value. An infinite period makes it fire once, and a
        // later call restarts the ten-second wait.
        _disableGenerateEmailVerifyRequestTimer.Change(TimeSpan.FromSeconds(10), System.Threading.Timeout.InfiniteTimeSpan);
        ResentEmailVerifyReqIsEnabled = false;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _disableGenerateEmailVerifyRequestTimer?.Dispose();
            // Clearing the field makes a second Dispose a no-op through the null-conditional call.
            _disableGenerateEmailVerifyRequestTimer = null;
        }
    }
}
