/*
 * Re-localizes open forms at runtime by switching the current thread's UI culture and reapplying
 * the form type's component resources. ChangeAllForms runs ChangeForm on every open form.
 * ChangeForm skips DevExpress popup and tooltip windows and applies resources to direct child
 * controls, the form itself and MenuItem fields, logging failures as warnings.
 * ChangeFormUsingInitializeComponent instead clears the controls and reruns InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValnoLor.Client.Common;
using DevExpress.Utils;
using DevExpress.XtraEditors.Popup;
using ValnoLor.Logging;
using Label = DevExpress.XtraEditors.LabelControl;
using Button = DevExpress.XtraEditors.SimpleButton;
using ComboBox = DevExpress.XtraEditors.ComboBoxEdit;
using CheckBox = DevExpress.XtraEditors.CheckEdit;
using TextBox = DevExpress.XtraEditors.TextEdit;

namespace ValnoLor.Client.Core
{
  public class ChangeFormCulture
  {
    public static void ChangeAllForms(string culture)
    {
      FormCollection fC = Application.OpenForms;

      foreach (Form form in fC)
      {
        ChangeForm(form, culture);
      }
    }

    public static void ChangeForm(Form form, string culture )
    {
      var listBoxPopup = form as PopupListBoxForm;
      var toolTipWindow = form as SuperToolTipWindow;
      var lookUpPopup = form as PopupLookUpEditForm;
      if (listBoxPopup != null || toolTipWindow != null || lookUpPopup != null)
      {
        return;
      }

      try
      {
        // The culture change stays on the calling thread after return; an unknown culture name
        // throws here and lands in the warning log.
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        ComponentResourceManager resourceManager = new ComponentResourceManager(form.GetType());

        foreach (Control control in form.Controls)
        {
          resourceManager.ApplyResources(control, control.Name);
        }

        // Applying "$this" can reset the location from resources, so the position is saved and
        // restored around it.
        int posX = form.Location.X;
        int posY = form.Location.Y;

        resourceManager.ApplyResources(form, "$this");
        form.Location = new Point(posX, posY);

        ApplyMenuResources(resourceManager, form);
      }
      catch (Exception ex)
      {
        Log.Print("Current form type cannot be localized at runtime: " + form.Name + " (" + form.GetType() + ") Exception: " +
                  ex.Message, LogLevel.Warn);
      }
    }

    static void ApplyMenuResources(ComponentResourceManager resourceManager, Form form)
    {
      if (form.Menu != null)
      {
        // Menu items are found through private instance fields of type MenuItem, and each field's
        // name serves as the resource key.
        FieldInfo[] fieldInfos = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (FieldInfo fieldInfo in fieldInfos)
        {
          if (fieldInfo.FieldType == typeof (MenuItem))
          {
            MenuItem menuItem = (MenuItem) fieldInfo.GetValue(form);
            resourceManager.ApplyResources(menuItem, fieldInfo.Name);
          }
        }
      }
    }

    /// <summary>
    /// Acts only when the form type declares a non-public InitializeComponent. Controls are copied
    /// to a list before removal, so the collection is not changed while being enumerated.
    /// </summary>
    public static void ChangeFormUsingInitializeComponent(Form form, string culture)
    {
      MethodInfo resources =
        form.GetType().GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic);
      if (resources != null)
      {
        List<Control> controlsToRemove = new List<Control>();

        foreach (object item in form.Controls)
        {
          Control control = (Control) item;
          controlsToRemove.Add(control);
        }

        foreach (Control control in controlsToRemove)
        {
          form.Controls.Remove(control);
        }

        int posX = form.Location.X;
        int posY = form.Location.Y;

        
        
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        resources.Invoke(form, new object[] {});

        form.Location = new Point(posX, posY);
      }
    }
  }
}
