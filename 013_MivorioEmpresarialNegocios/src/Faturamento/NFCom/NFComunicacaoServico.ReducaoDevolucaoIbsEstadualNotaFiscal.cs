/*
 * Builds the state IBS parts of an invoice item's tax XML: the returned-tax value element and an
 * optional rate-reduction group. Both read values from a dynamic tax-data object and use the
 * shared nameSpace field.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        #region privatemet

        private XElement PreencheDadosGDevTribIbsEstadual(NotaFiscalItens item, dynamic dadosDevolucaoImpostos)
        {
            // Two decimals with a dot whatever the culture, so 1234.5 becomes "1234.50". A null
            // value yields an empty element.
            return new XElement(nameSpace + "vDevTrib", Formatar(dadosDevolucaoImpostos.ValorTributoDevolvido));
        }

        private XElement PreencheDadosGRedIbsEstadual(NotaFiscalItens item, dynamic dados)
        {
            // The reduction group is emitted only for CST "200" or when the government-purchases
            // flag is set.
            if (item.CodigoCstIbsCbs == "200" || utilizaTagsComprasGovernamentais)
            {
                // Pairs the reduction percentage with the resulting effective rate.
                return new XElement(nameSpace + "gRed",
                new object[]
                   {
                                    new XElement(nameSpace + "pRedAliq", Formatar(dados.AliquotaReducao)),
                                    new XElement(nameSpace + "pAliqEfet", Formatar(dados.AliquotaEfetiva))
                   }
                );
            }
            // LINQ to XML skips null content, so no gRed element appears.
            return null;
        }
        #endregion
    }
}
