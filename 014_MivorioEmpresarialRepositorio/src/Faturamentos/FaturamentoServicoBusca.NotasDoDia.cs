using System;
using System.Collections.Generic;
using System.Linq;
using NotaFiscal = Mivorio.Empresarial.BD.Tabelas.NotaFiscal;
using StatusNotaFiscal = Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public partial class FaturamentoServicoBusca
    {
        /// <summary>
        /// Notas da série emitidas hoje (data da máquina), canceladas fora.
        /// </summary>
        public List<NotaFiscal> ObterNotasDoDia(int codigoSerie)
        {
            var hoje = DateTime.Now.Date;
            var amanha = hoje.AddDays(1);

            return _contexto.NotasSaida.Where(nota => nota.CodigoSerieNotaFiscal == codigoSerie &&
                                                      nota.DataEmissao >= hoje && nota.DataEmissao < amanha &&
                                                      nota.Status != StatusNotaFiscal.Cancelada).ToList();
        }

        /// <summary>
        /// Notas da série emitidas hoje que ainda estão abertas, isto é, por faturar.
        /// </summary>
        public List<NotaFiscal> ObterNotasDoDiaFaturar(int codigoSerie)
        {
            return ObterNotasDoDia(codigoSerie).Where(nota => nota.Status == StatusNotaFiscal.Aberto).ToList();
        }
    }
}
