/*
 * Exposes the configuration's environment as three bool flags for radio-style binding. The
 * constructor raises the flag that matches the current environment. Setting any flag to true
 * writes that environment straight into the shared config object.
 */
using System;
using QuariZo.Shared.Models.Configuration;
using ICA.NET.MVVM;

namespace QuariZo.ViewModels.Dialogs;
public class ChangeAppEnvironmentViewModel : ObservableObject
{
    private readonly NCConfigModel _config;
    public ChangeAppEnvironmentViewModel(NCConfigModel config)
    {
        _config = config;

        // An environment value other than these three leaves all three flags false.
        switch (_config.Environment)
        {
            case AppEnvironment.Prod: Prod = true; break;
            case AppEnvironment.Test: Test = true; break;
            case AppEnvironment.Dev: Dev = true; break;
        }
    }
    private bool _prod;
    public bool Prod
    {
        get { return _prod; }
        set
        {
            SetProperty(ref _prod, value);
            // Setting a flag to false leaves the config unchanged and does not touch the other two
            // flags.
            if (value)
            {
                _config.Environment = AppEnvironment.Prod;
            }
        }
    }
    private bool _test;

    public bool Test
    {
        get { return _test; }
        set
        {
            SetProperty(ref _test, value);
            if (value)
            {
                _config.Environment = AppEnvironment.Test;
            }
        }
    }
    private bool _dev;

    public bool Dev
    {
        get { return _dev; }
        set { 
            SetProperty(ref _dev, value);
            if(value)
            {
                _config.Environment = AppEnvironment.Dev;
            }
        }
     }


}
