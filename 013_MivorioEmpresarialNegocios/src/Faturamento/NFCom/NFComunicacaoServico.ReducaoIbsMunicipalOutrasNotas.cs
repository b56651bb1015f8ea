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
            // The group is written for tax situation code "200" or whenever government-purchase
            // tags are on, whatever the code.
            if (item.CodigoCstIbsCbs == "200" || utilizaTagsComprasGovernamentais == true)
            {
                // Both rates pass through ToString("N2"), which assumes a culture with "." as
                // group and "," as decimal separator: 1234.5 gives "1.234,50", becomes "1234.50".
                // Under a culture using "," for groups the result breaks.
                return new XElement(nameSpace + "gRed",
                new XElement(nameSpace + "pRedAliq", dados.AliquotaReducao?.ToString("N2").Replace(".", "").Replace(",", ".")),
                new XElement(nameSpace + "pAliqEfet", dados.AliquotaEfetiva?.ToString("N2").Replace(".", "").Replace(",", ".")));
            }

            // A null element is skipped by the XElement constructor, so returning null leaves gRed
            // out of the parent group.
            return null;
        }
    }
}
