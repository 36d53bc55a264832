// Stand-in for the billing and native popup plug-ins (UM_InAppPurchaseManager, MNP, MNPopup): the store answers unpaid; Client can be replaced (by tests alone) to answer paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
    }

    /// <summary>Nothing is purchased.</summary>
    public virtual bool IsProductPurchased(string id) => false;

    /// <summary>A purchase finishes unsuccessful.</summary>
    public virtual void Purchase(string id) =>
        FinishPurchase(new UM_PurchaseResult { isSuccess = false, product = new UM_InAppProduct { id = id } });

    protected void FinishPurchase(UM_PurchaseResult result) => OnPurchaseFinished?.Invoke(result);
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_GooglePurchaseInfo
{
    public string PackageName, SKU, Token;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
    public UM_GooglePurchaseInfo Google_PurchaseInfo;
}

public static class MNP
{
    public static void ShowPreloader(string title, string message) => Console.WriteLine($"[preloader] {title}: {message}");
    public static void HidePreloader() => Console.WriteLine("[preloader] hidden");
}

/// <summary>Show prints it and makes it the open popup; the host (or a test) presses one of its actions by name.</summary>
public class MNPopup
{
    public static MNPopup Open { get; private set; }

    public readonly string title, message;
    readonly List<(string name, Action action)> actions = new List<(string, Action)>();
    Action dismiss;

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public IEnumerable<string> ActionNames => actions.Select(a => a.name);
    public void AddAction(string name, Action action) => actions.Add((name, action));
    public void AddDismissListener(Action listener) => dismiss = listener;

    public void Show()
    {
        Open = this;
        Console.WriteLine($"[popup] {title}: {message} [{string.Join(", ", ActionNames)}]");
    }

    /// <summary>Runs the named action of the open popup, then its dismiss listener; false if there is no such action.</summary>
    public static bool Press(string name)
    {
        MNPopup popup = Open;
        Action action = popup?.actions.FirstOrDefault(a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase)).action;
        if (action == null) return false;
        Open = null;
        Engine.Guard(action);
        if (popup.dismiss != null) Engine.Guard(popup.dismiss);
        return true;
    }

    internal static void Reset() { Open = null; }
}
