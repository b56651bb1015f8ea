/*
 * Builds the optional gRed element for the municipal IBS share of an outras notas item, holding
 * the reduction rate and effective rate read from the dynamic dados.
 */
using System;
using System.Security.Cryptography;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        private XElement PreencheDadosGRedIbsMunicipal(OutrasNotasItens item, dynamic dados)
        {
            // Only CST "200" or the governmental purchases flag produce gRed; the CST is compared
            // as an exact string.
            if (item.CodigoCstIbsCbs == "200" || utilizaTagsComprasGovernamentais == true)
            {
                // Both rates are written with two decimals and a dot whatever the culture: 1234.5
                // gives "1234.50".
                return new XElement(nameSpace + "gRed",
                new XElement(nameSpace + "pRedAliq", Formatar(dados.AliquotaReducao)),
                new XElement(nameSpace + "pAliqEfet", Formatar(dados.AliquotaEfetiva)));
            }

            // Null means no gRed; if passed as content to a parent XElement, LINQ to XML ignores
            // it, so nothing is written.
            return null;
        }
    }
}
