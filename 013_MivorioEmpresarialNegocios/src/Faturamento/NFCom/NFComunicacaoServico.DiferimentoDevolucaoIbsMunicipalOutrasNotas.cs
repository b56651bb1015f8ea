using System;
using Mivorio.Empresarial.BD.Tabelas;
using Unimake.Business.DFe.Servicos;
using System.Xml.Linq;


namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// dadosDiferimento is dynamic, so a missing member fails only at run time; a null rate or
        /// amount yields an empty element.
        /// </summary>
        private XElement PreecherDadosGDifIbsMunicipal(OutrasNotasItens item, dynamic dadosDiferimento)
        {
            // "N2" gives two decimals with the current culture's separators; the Replace chain
            // assumes a dot for grouping and a comma for decimals, e.g. 1.234,50 becomes 1234.50.
            // Under a dot-decimal culture the result differs.
            var pDif = dadosDiferimento.AliquotaDiferimento?.ToString("N2").Replace(".", "").Replace(",", ".");
            var vDif = dadosDiferimento.ValorDiferimento?.ToString("N2").Replace(".", "").Replace(",", ".");

            // pDif and vDif are siblings inside the gDif group.
            return new XElement(nameSpace + "gDif",
                new XElement(nameSpace + "pDif", pDif),
                new XElement(nameSpace + "vDif", vDif)
            );
        }

        private XElement PreencheDadosGDevTribIbsMunicipal(OutrasNotasItens item, dynamic dadosDevolucaoImpostos)
        {
            var vDevTrib = dadosDevolucaoImpostos.ValorTributoDevolvido?.ToString("N2").Replace(".", "").Replace(",", ".");
            return new XElement(nameSpace + "vDevTrib", vDevTrib);
        }


    }
}
