/*
 * Builds XML fragments for an item's municipal IBS data: a gDif group with the deferral rate and
 * amount, and a single vDevTrib element with the returned-tax amount, both in the class-wide
 * nameSpace.
 */
using System;
using Mivorio.Empresarial.BD.Tabelas;
using Unimake.Business.DFe.Servicos;
using System.Xml.Linq;


namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// Because dadosDiferimento is dynamic, its properties are bound at runtime, so a missing
        /// property throws RuntimeBinderException instead of failing to compile.
        /// </summary>
        private XElement PreecherDadosGDifIbsMunicipal(OutrasNotasItens item, dynamic dadosDiferimento)
        {
            // Two decimals with a dot whatever the culture, e.g. 1234.5 becomes 1234.50.
            var pDif = Formatar(dadosDiferimento.AliquotaDiferimento);
            var vDif = Formatar(dadosDiferimento.ValorDiferimento);

            // pDif and vDif are siblings inside the gDif group.
            return new XElement(nameSpace + "gDif",
                new XElement(nameSpace + "pDif", pDif),
                new XElement(nameSpace + "vDif", vDif)
            );
        }

        /// <summary>
        /// Unlike the gDif builder, this returns a bare vDevTrib element with no wrapping group.
        /// </summary>
        private XElement PreencheDadosGDevTribIbsMunicipal(OutrasNotasItens item, dynamic dadosDevolucaoImpostos)
        {
            var vDevTrib = Formatar(dadosDevolucaoImpostos.ValorTributoDevolvido);
            return new XElement(nameSpace + "vDevTrib", vDevTrib);
        }


    }
}
