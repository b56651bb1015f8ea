/*
 * Looks up four reference statuses by searching each description for a fixed upper-case word
 * rather than by code: pending and cancelled in the global status table, and invoiced and
 * cancelled in the service-order status table.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Cadastros
{
    public class BuscaStatusServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaStatusServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public StatusGlobal BuscarStatusPendente()
        {
            // Upper-casing the description makes the match case-insensitive, and Contains matches
            // anywhere in the text, so 'Pendente' and 'NÃO PENDENTE' both qualify. With no
            // ordering, the database decides which of several matches comes first, and null is
            // returned when none match.
            return (from status in _contexto.StatusGlobais
                    where status.DescricaoStatus.ToUpper().Contains("PENDENTE")
                    select status).FirstOrDefault();
        }

        public StatusGlobal BuscarStatusCancelado()
        {
            return (from status in _contexto.StatusGlobais
                    where status.DescricaoStatus.ToUpper().Contains("CANCELADO")
                    select status).FirstOrDefault();
        }

        public StatusOrdemServico BuscaStatusFinalizacaoOrdemServico()
        {
            return (from status in  _contexto.StatusOrdemServico
                    where status.DescricaoStatus.ToUpper().Contains("FATURADO")
                    select status).FirstOrDefault();
        }

        public StatusOrdemServico BuscaStatusCanceladoOrdemServico()
        {
            return (from status in _contexto.StatusOrdemServico
                    where status.DescricaoStatus.ToUpper().Contains("CANCELADO")
                    select status).FirstOrDefault();
        }
    }
}
