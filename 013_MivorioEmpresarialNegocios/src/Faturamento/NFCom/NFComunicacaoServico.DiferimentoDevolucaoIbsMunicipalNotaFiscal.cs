/*
 * Builds two XML fragments of the municipal IBS group for an NFCom item: the deferral group gDif
 * with rate and value, and the returned-tax element vDevTrib. Both use the class's nameSpace and
 * Formatar, and read their values from dynamic objects, so a missing property only fails at run
 * time.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Entities;
using System;
using System.CodeDom.Compiler;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.NFCom;
using Unimake.Business.DFe.Xml.NFCom;
using Unimake.Business.DFe.Xml.NFe;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        private XElement PreecherDadosGDifIbsMunicipal(NotaFiscalItens item, dynamic dadosDiferimento)
        {
            // Only CST 200 gets a deferral group; any other code returns null, which LINQ to XML
            // drops when passed as element content.
            if (item.CodigoCstIbsCbs == "200")
            {
                // Values are written with two decimals and a dot whatever the culture, e.g.
                // 1234.5 becomes 1234.50.
                var dadosDiferimentoIBSMunicipal = new XElement(nameSpace + "gDif"
                        , new XElement(nameSpace + "pDif", Formatar(dadosDiferimento.AliquotaDiferimento))
                            , new XElement(nameSpace + "vDif", Formatar(dadosDiferimento.ValorDiferimento))
                        );

                return dadosDiferimentoIBSMunicipal;
            }

            return null;
        }

        /// <summary>
        /// Unlike the deferral group, vDevTrib is built for every item, whatever its CST.
        /// </summary>
        private XElement PreencheDadosGDevTribIbsMunicipal(NotaFiscalItens item, dynamic dadosDevolucaoImpostos)
        {
            var dadosDevTribMunicial = new XElement(nameSpace + "vDevTrib"
                , Formatar(dadosDevolucaoImpostos.ValorTributoDevolvido)
                );

            return dadosDevTribMunicial;
        }
    }
}
