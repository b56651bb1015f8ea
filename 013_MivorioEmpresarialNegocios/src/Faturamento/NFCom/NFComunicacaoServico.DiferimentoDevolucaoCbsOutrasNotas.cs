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
            // Values are written with two decimals and a dot whatever the culture: 1234.5 gives
            // "1234.50". If the value is null, the element is written empty.
            return new XElement(nameSpace + "gDif", new XElement(nameSpace + "pDif", Formatar(dadosDiferimento.AliquotaDiferimento)), new XElement(nameSpace + "vDif", Formatar(dadosDiferimento.ValorDiferimento)));
        }

        /// <summary>
        /// Preenche dados de devolução de impostos (vDevTrib) para CBS no grupo gIBSCBS
        /// </summary>
        private XElement PreencheDadosGDevTribCbs(OutrasNotasItens item, dynamic dadosDevolucaoImpostos)
        {
            // Same conversion as pDif: 987.6 gives "987.60".
            return new XElement(nameSpace + "vDevTrib", Formatar(dadosDevolucaoImpostos.ValorTributoDevolvido));
        }
    }
}
