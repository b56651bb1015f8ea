using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mivorio.Empresarial.LeitorRegra.Entidades.Atributos;

namespace Mivorio.Empresarial.LeitorRegra.Servicos
{
    /// <summary>
    /// The rule reader: a property marked CampoRegra holds the text of an arithmetic rule over the
    /// other marked fields, named by their Nome (for example "VL_TOTAL * AL_ISS / 100"); the rule's
    /// result goes into the property its ReceberRegra names. Rules run in declaration order, so a
    /// rule sees the results of the rules before it. An empty rule leaves its property as it is.
    /// </summary>
    public class RegraMatematicaServico
    {
        public List<object> CalcularRegra<T>(List<object> registros)
        {
            var campos = typeof(T).GetProperties()
                .Select(p => new { Propriedade = p, Atributo = p.GetCustomAttribute<DescricaoCampoRegraAttribute>() })
                .Where(x => x.Atributo != null)
                .ToList();

            var valores = campos.Where(x => !x.Atributo.CampoRegra)
                .OrderByDescending(x => x.Atributo.Nome.Length)
                .ToList();

            foreach (var registro in registros)
            {
                foreach (var regra in campos.Where(x => x.Atributo.CampoRegra))
                {
                    var texto = regra.Propriedade.GetValue(registro) as string;
                    if (string.IsNullOrWhiteSpace(texto))
                        continue;

                    foreach (var campo in valores)
                    {
                        var valor = Convert.ToDecimal(campo.Propriedade.GetValue(registro) ?? 0m);
                        texto = texto.Replace(campo.Atributo.Nome, valor.ToString(CultureInfo.InvariantCulture));
                    }

                    var destino = typeof(T).GetProperty(regra.Atributo.ReceberRegra);
                    var resultado = Convert.ToDecimal(new DataTable().Compute(texto, null), CultureInfo.InvariantCulture);
                    destino.SetValue(registro, Math.Round(resultado, 2));
                }
            }

            return registros;
        }
    }
}
