/*
 * Maps a row of TBL_NOTAS_FATURAMENTO_MENSAGENS that links a billing entry to a message code and
 * the message text.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_MENSAGENS")]
    public class NotasFaturamentoMensagens
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_MENSAGEM")]
        public int CodigoMensagem { get; set; }

        [Column(Name = "DS_MENSAGEM")]
        public string Mensagem { get; set; }
    }
}
