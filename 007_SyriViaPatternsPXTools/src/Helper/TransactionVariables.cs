/*
 * Static helpers that find a transaction variable by name or create it, then give it a type. Each
 * method first calls GetVariable. When nothing is found, it builds a Variable on the transaction's
 * variable collection, names it and adds it. When a variable is found, it changes that variable in
 * place. Repeating a call with the same name therefore reuses the variable found instead of
 * building another.
 */
using System;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Types;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Architecture.BL.Framework.Services;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXTools.Helper
{
public class TransactionVariables
{
  public static void AddBasedOnVariable (Transaction transaction, string name, TransactionAttribute baseAttribute)
  {
    // The variable is found or created first, and its AttributeBasedOn is then set whether it is
    // new or existing.
    Variable var = AddVariable (transaction, name);
    if (var != null)
    {
      var.AttributeBasedOn = (Attribute)baseAttribute;
    }
  }

  public static void AddBasedOnVariable (Transaction transaction, string name, Attribute baseAttribute)
  {
    Variable var = AddVariable (transaction, name);
    if (var != null)
    {
      var.AttributeBasedOn = baseAttribute;
    }
  }

  /// <summary>
  /// An existing variable is returned unchanged; only a new one is named and added, and no type is
  /// set either way.
  /// </summary>
  public static Variable AddVariable (Transaction transaction, string name)
  {
    Variable var = transaction.Variables.GetVariable (name);
    if(var == null) {
      //create variable
      Variable nvar = new Variable (transaction.Variables);
      nvar.Name = name;
      transaction.Variables.Variables.Add (nvar);

      return nvar;
    }
    return var;
  }

  public static Variable AddTypedVariable (Transaction transaction, string name, eDBType type)
  {
    // An existing variable is retyped as well, so the last call for a name decides its type.
    Variable var = transaction.Variables.GetVariable (name);
    if(var == null) {
      //create variable
      Variable nvar = new Variable (transaction.Variables);
      nvar.Name = name;
      nvar.Type = type;
      transaction.Variables.Variables.Add (nvar);

      return nvar;
    }

    // modify type
    var.Type = type;
    return var;
  }

  public static Variable AddDomainVariable (Transaction transaction, string name, string type)
  {
    // Passes an empty title, which a new variable takes as its description.
    return AddDomainVariable (transaction, name, "", type);
  }

  public static Variable AddDomainVariable (Transaction transaction, string name, string title, string type)
  {
    Variable var = transaction.Variables.GetVariable (name);
    if(var == null) {
      //create variable
      Variable nvar = new Variable (transaction.Variables);
      nvar.Name = name;
      nvar.Description = title;
      nvar.DomainBasedOn = Domain.Get (transaction.Structure.Model, type);
      transaction.Variables.Variables.Add (nvar);

      return nvar;
    }

    // An existing variable keeps its description; only its domain is replaced.
    var.DomainBasedOn = Domain.Get (transaction.Structure.Model, type);
    return var;
  }

  public static Variable AddSdtVariable (Transaction transaction, string name, string title, string sdtName)
  {
    Variable var = transaction.Variables.GetVariable (name);
    if(var == null) {
      //create variable
      Variable nvar = new Variable (transaction.Variables);
      nvar.Name = name;
      nvar.Description = title;
      transaction.Variables.Variables.Add (nvar);

      // The new variable is typed by DataType.ParseInto from the SDT name text after it has been
      // added to the collection.
      if (nvar != null)
        DataType.ParseInto (transaction.Model, sdtName, nvar);
      return nvar;
    }

    // modify type
    var.Description = title;
    // Unlike the domain helper, this one also gives an existing variable the new title as its
    // description before retyping it.
    if (var != null)
      DataType.ParseInto (transaction.Model, sdtName, var);
    return var;
  }

  public static Variable AddExternalObjectVariable (Transaction transaction, string name, string title, string externalObjectName)
  {
    Variable var = transaction.Variables.GetVariable (name);
    if(var == null) {
      //create variable
      Variable nvar = new Variable (transaction.Variables);
      nvar.Name = name;
      nvar.Description = title;
      transaction.Variables.Variables.Add (nvar);

      if (nvar != null)
        DataType.ParseInto (transaction.Model, externalObjectName, nvar);
      return nvar;
    }

    // modify type
    var.Description = title;
    if (var != null)
      DataType.ParseInto (transaction.Model, externalObjectName, var);
    return var;
  }

	public static Variable AddExtendedTypeVariable(Transaction transaction, string name, string title, ExtendedType type)
	{
		Variable var = transaction.Variables.GetVariable (name);
		if(var == null) {
			//create variable
			Variable nvar = new Variable (transaction.Variables);
			nvar.Name = name;
			nvar.Description = title;
			transaction.Variables.Variables.Add (nvar);

			// The type name is looked up in ObjectVariables.ExtendedTypeString by the enum's
			// integer value, so an out-of-range value throws.
			if (nvar != null)
				DataType.ParseInto (transaction.Model, ObjectVariables.ExtendedTypeString[(int)type], nvar);
			return nvar;
		}

		// modify type
		var.Description = title;
		if (var != null)
			DataType.ParseInto (transaction.Model, ObjectVariables.ExtendedTypeString[(int)type], var);
		return var;
	}
}
}
