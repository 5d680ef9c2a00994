/*
 * Wraps a parameterless action as an ICommand that ignores its parameter and can always run.
 */
using System;
using System.Windows.Input;

namespace Compression
{
  // our command handler
  internal sealed class DelegateCommand : ICommand
  {
    private readonly Action _action;
    private EventHandler requerySuggested;

    public DelegateCommand(Action action)
    {
      _action = action;
    }

    public void Execute(object parameter)
    {
      _action();
    }

    public bool CanExecute(object parameter)
    {
      // Always true, so controls bound to this command stay enabled.
      return true;
    }

    public event EventHandler CanExecuteChanged { add { requerySuggested += value; } remove { requerySuggested -= value; } }
  }
}
