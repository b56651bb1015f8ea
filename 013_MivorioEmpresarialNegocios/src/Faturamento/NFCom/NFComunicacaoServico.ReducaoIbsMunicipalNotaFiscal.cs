using System;
using System.Xml.Linq;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        #region Trechos de XML do IBSCBS

        /// <summary>
        /// Returns the municipal gRed element, or null when neither condition holds; a null child
        /// is dropped by LINQ to XML, so callers can add the result unconditionally.
        /// </summary>
        XElement PreencheDadosGRedIbsMunicipal(NotaFiscalItens item, dynamic dados)
        {
            // Rates are written with two decimals and a dot whatever the culture, e.g. "1234.56".
            if (item.CodigoCstIbsCbs == "200" || utilizaTagsComprasGovernamentais)//Se estiver com a reducao na aliquota, essa tag será montada com base no item
                return new XElement(nameSpace + "gRed",
                        new XElement(nameSpace + "pRedAliq", Formatar(dados.AliquotaReducao)),
                        new XElement(nameSpace + "pAliqEfet", Formatar(dados.AliquotaEfetiva)));

            return null;
        }
        #endregion
    }
}
