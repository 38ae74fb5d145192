/*
 * Contract for a GUI display service over entries of type TEntry, which must be a reference type
 * implementing IGuiDisplayEntry. Entries are registered as instances, under a view name, or by key
 * with a type. They are then shown, shown modally, closed or toggled, either by name or by
 * instance. Modal overloads take optional user data and a callback that receives a DialogResult.
 * The non-generic IGuiDisplayService fixes TEntry to DisplayUserControl and adds the IService
 * start and update methods.
 */
using System;

namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public interface IGuiDisplayService<TEntry> where TEntry : class, IGuiDisplayEntry
    {
        event EventHandler<DisplayEntryAddedEventArgs<TEntry>> DisplayEntryAdded;

        TEntry ModalDisplayEntry { get; }

        bool IsModalDisplayEntryVisible { get; }

        void Register(TEntry displayEntry);

        void Register(string viewName, TEntry displayEntry);

        /// <summary>
        /// The new() constraint lets an implementation create T through its parameterless
        /// constructor.
        /// </summary>
        void Register<T>(string key) where T : class, TEntry, new();

        void Register(string key, Type type);

        bool Show(string name, bool isVisible);

        bool Show(string name);

        bool Show(TEntry displayEntry);

        bool ShowModal(string name);

        bool ShowModal(TEntry displayEntry);

        bool ShowModal(string name, System.Object userData);

        bool ShowModal(TEntry displayEntry, System.Object userData);

        bool ShowModal(string name, Action<DialogResult> dialogCloseCallback);

        bool ShowModal(TEntry displayEntry, Action<DialogResult> dialogCloseCallback);

        bool ShowModal(string name, System.Object userData, Action<DialogResult> dialogCloseCallback);

        bool ShowModal(TEntry displayEntry, System.Object userData, Action<DialogResult> dialogCloseCallback);

        bool Close(string name);

        bool Close(TEntry displayEntry);

        bool Close(string name, DialogResult dialogResult);

        bool Close(TEntry displayEntry, DialogResult dialogResult);

        bool Toggle(string name);

        TEntry Get(string viewName);

        void HandleInput();
    }
}

namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public interface IGuiDisplayService : IGuiDisplayService<DisplayUserControl>, Taldaza.Unity.Services.IService
    {
    }
}
