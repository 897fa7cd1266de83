// Stand-in for ModernWpf.Controls.ContentDialog: a modal dialog shown over the active window (on a smoke layer
// drawn with the ContentDialogTopOverlay resource). ShowAsync completes when a button is pressed, Escape is
// pressed (only when there is a close button) or Hide() is called.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ModernWpf.Controls;

public enum ContentDialogButton
{
    None = 0,
    Primary = 1,
    Secondary = 2,
    Close = 3,
}

public enum ContentDialogResult
{
    None = 0,
    Primary = 1,
    Secondary = 2,
}

public class ContentDialogButtonClickEventArgs : EventArgs
{
    public bool Cancel { get; set; }
}

public class ContentDialogClosedEventArgs(ContentDialogResult result) : EventArgs
{
    public ContentDialogResult Result { get; } = result;
}

[TemplatePart(Name = PrimaryButtonName, Type = typeof(ButtonBase))]
[TemplatePart(Name = SecondaryButtonName, Type = typeof(ButtonBase))]
[TemplatePart(Name = CloseButtonName, Type = typeof(ButtonBase))]
public class ContentDialog : ContentControl
{
    private const string PrimaryButtonName = "PrimaryButton";
    private const string SecondaryButtonName = "SecondaryButton";
    private const string CloseButtonName = "CloseButton";

    private ButtonBase? _primary, _secondary, _close;
    private TaskCompletionSource<ContentDialogResult>? _showing;
    private DialogOverlay? _overlay;
    private ContentDialogResult _pendingResult;

    static ContentDialog()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentDialog), new FrameworkPropertyMetadata(typeof(ContentDialog)));
    }

    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        nameof(Title), typeof(object), typeof(ContentDialog), new PropertyMetadata(null));

    public static readonly DependencyProperty TitleTemplateProperty = DependencyProperty.Register(
        nameof(TitleTemplate), typeof(DataTemplate), typeof(ContentDialog), new PropertyMetadata(null));

    public static readonly DependencyProperty PrimaryButtonTextProperty = DependencyProperty.Register(
        nameof(PrimaryButtonText), typeof(string), typeof(ContentDialog), new PropertyMetadata("", OnButtonsChanged));

    public static readonly DependencyProperty SecondaryButtonTextProperty = DependencyProperty.Register(
        nameof(SecondaryButtonText), typeof(string), typeof(ContentDialog), new PropertyMetadata("", OnButtonsChanged));

    public static readonly DependencyProperty CloseButtonTextProperty = DependencyProperty.Register(
        nameof(CloseButtonText), typeof(string), typeof(ContentDialog), new PropertyMetadata("", OnButtonsChanged));

    public static readonly DependencyProperty DefaultButtonProperty = DependencyProperty.Register(
        nameof(DefaultButton), typeof(ContentDialogButton), typeof(ContentDialog), new PropertyMetadata(ContentDialogButton.None, OnButtonsChanged));

    public static readonly DependencyProperty IsPrimaryButtonEnabledProperty = DependencyProperty.Register(
        nameof(IsPrimaryButtonEnabled), typeof(bool), typeof(ContentDialog), new PropertyMetadata(true));

    public static readonly DependencyProperty IsSecondaryButtonEnabledProperty = DependencyProperty.Register(
        nameof(IsSecondaryButtonEnabled), typeof(bool), typeof(ContentDialog), new PropertyMetadata(true));

    public static readonly DependencyProperty IsShadowEnabledProperty = DependencyProperty.Register(
        nameof(IsShadowEnabled), typeof(bool), typeof(ContentDialog), new PropertyMetadata(true));

    /// <summary>Maximum width of the content area (not in upstream ModernWpf; used by 003).</summary>
    public static readonly DependencyProperty ContentMaxWidthProperty = DependencyProperty.Register(
        nameof(ContentMaxWidth), typeof(double), typeof(ContentDialog), new PropertyMetadata(548.0));

    public static readonly DependencyProperty FullSizeDesiredProperty = DependencyProperty.Register(
        nameof(FullSizeDesired), typeof(bool), typeof(ContentDialog), new PropertyMetadata(false));

    public object? Title { get => GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    public DataTemplate? TitleTemplate { get => (DataTemplate?)GetValue(TitleTemplateProperty); set => SetValue(TitleTemplateProperty, value); }

    public string PrimaryButtonText { get => (string)GetValue(PrimaryButtonTextProperty); set => SetValue(PrimaryButtonTextProperty, value); }

    public string SecondaryButtonText { get => (string)GetValue(SecondaryButtonTextProperty); set => SetValue(SecondaryButtonTextProperty, value); }

    public string CloseButtonText { get => (string)GetValue(CloseButtonTextProperty); set => SetValue(CloseButtonTextProperty, value); }

    public ContentDialogButton DefaultButton { get => (ContentDialogButton)GetValue(DefaultButtonProperty); set => SetValue(DefaultButtonProperty, value); }

    public bool IsPrimaryButtonEnabled { get => (bool)GetValue(IsPrimaryButtonEnabledProperty); set => SetValue(IsPrimaryButtonEnabledProperty, value); }

    public bool IsSecondaryButtonEnabled { get => (bool)GetValue(IsSecondaryButtonEnabledProperty); set => SetValue(IsSecondaryButtonEnabledProperty, value); }

    public bool IsShadowEnabled { get => (bool)GetValue(IsShadowEnabledProperty); set => SetValue(IsShadowEnabledProperty, value); }

    public double ContentMaxWidth { get => (double)GetValue(ContentMaxWidthProperty); set => SetValue(ContentMaxWidthProperty, value); }

    public bool FullSizeDesired { get => (bool)GetValue(FullSizeDesiredProperty); set => SetValue(FullSizeDesiredProperty, value); }

    /// <summary>True between ShowAsync and the dialog closing.</summary>
    public bool IsOpen => _showing is not null;

    public event EventHandler? Opened;
    public event EventHandler<ContentDialogClosedEventArgs>? Closed;
    public event EventHandler<ContentDialogButtonClickEventArgs>? PrimaryButtonClick;
    public event EventHandler<ContentDialogButtonClickEventArgs>? SecondaryButtonClick;
    public event EventHandler<ContentDialogButtonClickEventArgs>? CloseButtonClick;

    /// <summary>
    /// Shows the dialog over the active window of the application (or, without one, in a window of its own)
    /// and completes with the button that closed it (None after Hide() / Escape / the close button).
    /// </summary>
    public Task<ContentDialogResult> ShowAsync()
    {
        VerifyAccess();
        if (_showing is not null)
            throw new InvalidOperationException("This ContentDialog is already open.");

        ThemeManager.EnsureThemeResources();
        _showing = new TaskCompletionSource<ContentDialogResult>(TaskCreationOptions.RunContinuationsAsynchronously);
        _pendingResult = ContentDialogResult.None;
        var task = _showing.Task;
        _overlay = DialogOverlay.Show(this);
        Dispatcher.BeginInvoke(FocusInitialElement, System.Windows.Threading.DispatcherPriority.Input);
        Opened?.Invoke(this, EventArgs.Empty);
        return task;
    }

    /// <summary>Closes the dialog; the pending ShowAsync completes with None.</summary>
    public void Hide()
    {
        if (!CheckAccess())
        {
            Dispatcher.Invoke(Hide);
            return;
        }
        Close(ContentDialogResult.None);
    }

    private void Close(ContentDialogResult result)
    {
        var showing = _showing;
        if (showing is null)
            return;
        _showing = null;
        _overlay?.Close();
        _overlay = null;
        Closed?.Invoke(this, new ContentDialogClosedEventArgs(result));
        showing.TrySetResult(result);
    }

    public override void OnApplyTemplate()
    {
        if (_primary is not null) _primary.Click -= OnPrimaryClick;
        if (_secondary is not null) _secondary.Click -= OnSecondaryClick;
        if (_close is not null) _close.Click -= OnCloseClick;

        base.OnApplyTemplate();

        _primary = GetTemplateChild(PrimaryButtonName) as ButtonBase;
        _secondary = GetTemplateChild(SecondaryButtonName) as ButtonBase;
        _close = GetTemplateChild(CloseButtonName) as ButtonBase;

        if (_primary is not null) _primary.Click += OnPrimaryClick;
        if (_secondary is not null) _secondary.Click += OnSecondaryClick;
        if (_close is not null) _close.Click += OnCloseClick;
        UpdateButtons();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.Handled || !IsOpen)
            return;
        // Escape = the close button; a dialog without one (wait dialogs, views with their own buttons) stays open.
        if (e.Key == Key.Escape && !string.IsNullOrEmpty(CloseButtonText))
        {
            e.Handled = true;
            OnButton(CloseButtonClick, ContentDialogResult.None);
        }
    }

    private static void OnButtonsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((ContentDialog)d).UpdateButtons();

    private void UpdateButtons()
    {
        SetupButton(_primary, PrimaryButtonText, ContentDialogButton.Primary);
        SetupButton(_secondary, SecondaryButtonText, ContentDialogButton.Secondary);
        SetupButton(_close, CloseButtonText, ContentDialogButton.Close);
        if (GetTemplateChild("CommandSpace") is FrameworkElement commandSpace)
        {
            bool any = !string.IsNullOrEmpty(PrimaryButtonText) || !string.IsNullOrEmpty(SecondaryButtonText) || !string.IsNullOrEmpty(CloseButtonText);
            commandSpace.Visibility = any ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    private void SetupButton(ButtonBase? button, string text, ContentDialogButton kind)
    {
        if (button is null)
            return;
        button.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        if (button is Button b)
            b.IsDefault = DefaultButton == kind;
    }

    private void FocusInitialElement()
    {
        if (!IsOpen)
            return;
        ButtonBase? preferred = DefaultButton switch
        {
            ContentDialogButton.Primary => _primary,
            ContentDialogButton.Secondary => _secondary,
            ContentDialogButton.Close => _close,
            _ => null,
        };
        if (preferred is { IsVisible: true } && preferred.Focus())
            return;
        if (!MoveFocus(new TraversalRequest(FocusNavigationDirection.First)))
            Focus();
    }

    private void OnPrimaryClick(object sender, RoutedEventArgs e) => OnButton(PrimaryButtonClick, ContentDialogResult.Primary);

    private void OnSecondaryClick(object sender, RoutedEventArgs e) => OnButton(SecondaryButtonClick, ContentDialogResult.Secondary);

    private void OnCloseClick(object sender, RoutedEventArgs e) => OnButton(CloseButtonClick, ContentDialogResult.None);

    private void OnButton(EventHandler<ContentDialogButtonClickEventArgs>? handler, ContentDialogResult result)
    {
        var args = new ContentDialogButtonClickEventArgs();
        handler?.Invoke(this, args);
        if (!args.Cancel)
            Close(result);
    }
}
