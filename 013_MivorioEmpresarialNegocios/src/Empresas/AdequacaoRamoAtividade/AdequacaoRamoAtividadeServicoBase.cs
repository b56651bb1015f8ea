/*
 * Rewrites the captions of a Windows Forms form by applying regex replacement pairs, such as
 * "Compra" to "Empenho", to the form title and to nested controls. Adequar replaces matches in the
 * form's Text, then walks the control tree. Labels, string items in combo boxes, tool strip
 * buttons and menu items, including drop-down submenus, are each checked through
 * VerificarAdequacao. That method picks the first pair whose pattern matches, unless the control's
 * name or current value is listed in ListaExcessoes. Subclasses supply both lists, and the
 * constructor appends five default pairs only when its flag is true.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Empresas.AdequacaoRamoAtividade
{
    internal abstract class AdequacaoRamoAtividadeServicoBase
    {
        /// <summary>
        /// Pairs of (regex pattern, replacement), tried in list order. Item1 is a regex, so the
        /// dots in "Ord. Comp." match any character.
        /// </summary>
        protected abstract List<Tuple<string, string>> ListaAdequacao { get; }
        /// <summary>
        /// Control names or exact text values that must be left unchanged.
        /// </summary>
        protected abstract List<string> ListaExcessoes { get; }

        /// <summary>
        /// The abstract lists are read here, inside the base constructor, so a subclass must return
        /// a list instance that already exists at this point.
        /// </summary>
        protected AdequacaoRamoAtividadeServicoBase(bool isFormPrincipalOuRelatorio)
        {
            if (isFormPrincipalOuRelatorio)
            {
                ListaAdequacao.Add(new Tuple<string, string>("Compra", "Empenho"));
                ListaAdequacao.Add(new Tuple<string, string>("Compras", "Empenhos"));
                ListaAdequacao.Add(new Tuple<string, string>("Entrada", "Liquidação"));
                ListaAdequacao.Add(new Tuple<string, string>("Entradas", "Liquidações"));
                ListaAdequacao.Add(new Tuple<string, string>("Ord. Comp.", "Nota de Empenho"));
            }
        }

        /// <summary>
        /// Matching ignores case. Regex.Replace rewrites every occurrence of the pattern, not only
        /// the first one.
        /// </summary>
        protected void Adequar(Form form)
        {
            foreach (var par in ListaAdequacao)
            {
                if (Regex.IsMatch(form.Text, par.Item1, RegexOptions.IgnoreCase))
                {
                    form.Text = Regex.Replace(form.Text, par.Item1, par.Item2, RegexOptions.IgnoreCase);
                }

                BuscarControlesRecursivamente(form.Controls);
            }
        }

        /// <summary>
        /// Each control is typed as dynamic, so HasChildren, Controls and Items are resolved at run
        /// time. Children are visited before the parent's own text is checked.
        /// </summary>
        private void BuscarControlesRecursivamente(Control.ControlCollection controles)
        {
            foreach (dynamic itemControle in controles)
            {
                if (itemControle.HasChildren)
                {
                    BuscarControlesRecursivamente(itemControle.Controls);
                }

                // A ToolStrip has no child Controls of its own. Its entries live in Items, so they
                // are walked separately here.
                if (itemControle is ToolStrip)
                {
                    foreach (var item in itemControle.Items)
                    {
                        if (item is ToolStripButton)
                        {
                            BuscarItensRecursivamente(item, "ToolTipText");
                            BuscarItensRecursivamente(item, "Text");
                        }
                        else
                        {
                            if (item is ToolStripMenuItem)
                            {
                                BuscarItensRecursivamente(item, "Text");
                            }
                        }
                    }
                }
                else
                {                    
                    if (itemControle is Label)
                    {
                        AtualizarValorObjeto(itemControle, "Text");
                    }
                    
                    else
                    {
                        if (itemControle is ComboBox)
                        {
                            AtualizarValorTipoPrimitivo(itemControle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a single tool strip item or a whole item collection. A menu item is updated and
        /// then its DropDown items are walked, which reaches submenus at any depth.
        /// </summary>
        private void BuscarItensRecursivamente(dynamic objeto, string nomePropriedade)
        {
            if (objeto is ToolStripMenuItem)
            {
                AtualizarValorObjeto(objeto, nomePropriedade);

                if ((objeto.DropDown.Items.Count > 0))
                {
                    BuscarItensRecursivamente(objeto.DropDown.Items, nomePropriedade);
                }
            }
            else
            {
                if ((objeto is ToolStripItemCollection) && (objeto.Count > 0))
                {
                    foreach (var item in objeto)
                    {
                        BuscarItensRecursivamente(item, nomePropriedade);
                    }
                }
                else
                {
                    if (objeto is ToolStripButton)
                    {
                        AtualizarValorObjeto(objeto, nomePropriedade);
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes the named string property through reflection, so the same code serves
        /// both Text and ToolTipText.
        /// </summary>
        private void AtualizarValorObjeto(dynamic objeto, string nomePropriedade)
        {
            string valorObjeto = objeto.GetType().GetProperty(nomePropriedade).GetValue(objeto);

            var itemAdequado = VerificarAdequacao(valorObjeto, objeto.Name);

            if (itemAdequado != null)
            {
                // Only the first matching pair is applied. For example, "Compras" matches "Compra"
                // first and becomes "Empenhos".
                string valorAdequado = Regex.Replace(
                          valorObjeto,
                          itemAdequado.Item1,
                          itemAdequado.Item2, RegexOptions.IgnoreCase);

                objeto.GetType().GetProperty(nomePropriedade).SetValue(objeto, valorAdequado);
            }
        }

        /// <summary>
        /// Only string items are adjusted. Other item types are skipped.
        /// </summary>
        private void AtualizarValorTipoPrimitivo(dynamic objeto)
        {
            if (objeto is ComboBox)
            {
                var listaItensSelecionados = new List<Tuple<int, string>>();

                foreach (var item in objeto.Items)
                {
                    if (!(item is string))
                        continue;

                    var itemAdequadoTuple = VerificarAdequacao(item);

                    if (itemAdequadoTuple != null)
                    {
                        string itemReplaceNegocio = Regex.Replace(
                            item,
                            itemAdequadoTuple.Item1,
                            itemAdequadoTuple.Item2, RegexOptions.IgnoreCase);

                        listaItensSelecionados.Add(new Tuple<int, string>(objeto.Items.IndexOf(item), itemReplaceNegocio));
                    }
                }

                // Changes are collected first and applied after the loop, because changing Items
                // while it is being enumerated would break the foreach. Each change removes and
                // reinserts the item at the same index, so the item order is kept.
                listaItensSelecionados.ForEach(x => {
                    objeto.Items.RemoveAt(x.Item1);
                    objeto.Items.Insert(x.Item1, x.Item2);
                });
            }
        }

        /// <summary>
        /// Returns null when the name or value is an exception, when no pattern matches, or when
        /// ListaAdequacao is empty. The default name "" is used for combo box items.
        /// </summary>
        private Tuple<string, string> VerificarAdequacao(string valorObjeto, string nomeObjeto = "")
        {
            foreach (var par in ListaAdequacao)
            {
                if (ListaExcessoes.Contains(nomeObjeto)) 
                    break;

                if (ListaExcessoes.Contains(valorObjeto)) 
                    break;

                if ((Regex.IsMatch(valorObjeto, par.Item1, RegexOptions.IgnoreCase)))
                    return new Tuple<string, string>(par.Item1, par.Item2);
            }

            return null;
        }
    }
}
