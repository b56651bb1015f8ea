using Mivorio.Empresarial.BD.Tabelas;
using System;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// Builds gRed only for tax situation code 200 or when government-purchase tags are on.
        /// Rates are written with two decimals and a dot whatever the culture, e.g. 1234.5 -&gt;
        /// "1234.50".
        /// </summary>
        private System.Xml.Linq.XElement PreencheDadosGRedIbsEstadual(OutrasNotasItens item, dynamic dados)
        {

            if (item.CodigoCstIbsCbs == "200" || this.utilizaTagsComprasGovernamentais)
            {
                return new System.Xml.Linq.XElement(nameSpace + "gRed", new object[]
                {   // Aliquota de Reducao
                    new System.Xml.Linq.XElement(nameSpace + "pRedAliq", dados.AliquotaReducao != null ? Formatar(dados.AliquotaReducao) : null),
                    // Aliquota Efetiva
                    new System.Xml.Linq.XElement(nameSpace + "pAliqEfet", dados.AliquotaEfetiva != null ? Formatar(dados.AliquotaEfetiva) : null),
                }
                );
            }
            // LINQ to XML ignores null content, so the parent element simply omits gRed.
            return null;
        }
    }
}
