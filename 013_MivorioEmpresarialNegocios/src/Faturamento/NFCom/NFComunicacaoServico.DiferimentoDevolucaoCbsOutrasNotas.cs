using System;
using System.Xml.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// Preenche dados de diferimento (pDif e vDif) para CBS no grupo gIBSCBS
        /// Usado no sistema de diferimento tributário
        /// </summary>
        private XElement PreecherDadosGDifCbs(OutrasNotasItens item, dynamic dadosDiferimento)
        {
            // N2 uses the current culture, so the two Replace calls assume a dot for groups and a
            // comma for decimals: 1234.5 gives "1.234,50", then "1234,50", then "1234.50". If the
            // value is null, the element is written empty.
            return new XElement(nameSpace + "gDif", new XElement(nameSpace + "pDif", dadosDiferimento.AliquotaDiferimento?.ToString("N2")?.Replace(".", "")?.Replace(",", ".")), new XElement(nameSpace + "vDif", dadosDiferimento.ValorDiferimento?.ToString("N2")?.Replace(".", "")?.Replace(",", ".")));
        }

        /// <summary>
        /// Preenche dados de devolução de impostos (vDevTrib) para CBS no grupo gIBSCBS
        /// </summary>
        private XElement PreencheDadosGDevTribCbs(OutrasNotasItens item, dynamic dadosDevolucaoImpostos)
        {
            // Same conversion as pDif: 987.6 gives "987,60", then "987.60". This depends on the
            // culture using a comma as the decimal separator.
            return new XElement(nameSpace + "vDevTrib", dadosDevolucaoImpostos.ValorTributoDevolvido?.ToString("N2")?.Replace(".", "")?.Replace(",", "."));
        }
    }
}
