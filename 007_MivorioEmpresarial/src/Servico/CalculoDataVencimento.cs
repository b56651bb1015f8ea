using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Enumerador;
using System;
using EntidadeCadastro = Mivorio.Empresarial.Entities.Entidades.Entidade;
using FormaPagamento = Mivorio.Empresarial.Entities.FormaPagamento;

namespace Mivorio.Empresarial.Servico
{
    /// <summary>
    /// Due date of an instalment: base date plus the interval days, moved to the due day that
    /// applies (agreement, day given for the document or contract, customer's best day, payment
    /// method's default day), then off the weekend as the payment method says.
    /// </summary>
    public class CalculoDataVencimento
    {
        private readonly CalculoDataVencimentoOpcoes _opcoes;
        private readonly IRepositorioBase _repositorioBase;
        private readonly DateTime? _dataUltimaParcela;

        public CalculoDataVencimento(CalculoDataVencimentoOpcoes opcoes, IRepositorioBase repositorioBase, DateTime? dataUltimaParcela = null)
        {
            _opcoes = opcoes;
            _repositorioBase = repositorioBase;
            _dataUltimaParcela = dataUltimaParcela;
        }

        public DateTime CalcularProximaDataVencimento(int diasIntervalo)
        {
            // An empty base date (no date on the document) counts from today.
            var dataBase = string.IsNullOrWhiteSpace(_opcoes.DataBaseVencimento) ? DateTime.Today : DateTime.Parse(_opcoes.DataBaseVencimento).Date;
            var dataVencimento = dataBase.AddDays(diasIntervalo);
            var formaPagamento = _opcoes.CodigoFormaPagamento > 0 ? _repositorioBase.BuscarPorQueryGerador<FormaPagamento>(_opcoes.CodigoFormaPagamento) : null;
            var convenio = _opcoes.CodigoConvenio > 0 ? _repositorioBase.BuscarPorQueryGerador<Convenios>(_opcoes.CodigoConvenio) : null;
            var cliente = _opcoes.CodigoCliente > 0 ? _repositorioBase.BuscarPorQueryGerador<EntidadeCadastro>(_opcoes.CodigoCliente) : null;

            switch (ObterTipoCalculo(formaPagamento, convenio, cliente))
            {
                case TipoCalculoDataVencimento.CONVENIO:
                    dataVencimento = AjustarDia(dataVencimento, convenio.NumeroDiaVencimento, convenio.NumeroDiaVencimento);
                    // The agreement asks for a minimum number of days between base and due date.
                    while ((dataVencimento - dataBase).TotalDays < convenio.NumeroDiasMinimoVencimento)
                        dataVencimento = DiaDoMes(dataVencimento.AddMonths(1), convenio.NumeroDiaVencimento);
                    break;
                case TipoCalculoDataVencimento.VARIAVEL:
                    var dia = _opcoes.MelhorDiaVencimentoPersonalizado > 0 ? _opcoes.MelhorDiaVencimentoPersonalizado.Value : _opcoes.DiaVencimentoContrato.Value;
                    dataVencimento = AjustarDia(dataVencimento, dia, dia);
                    break;
                case TipoCalculoDataVencimento.CLIENTE:
                    dataVencimento = AjustarDia(dataVencimento, cliente.NumeroMelhorDiaVencimento, cliente.NumeroMelhorDiaVirada);
                    break;
                case TipoCalculoDataVencimento.FORMA_PAGAMENTO:
                    dataVencimento = AjustarDia(dataVencimento, formaPagamento.NumeroDiaPadraoVencimento, formaPagamento.NumeroDiaPadraoVirada);
                    break;
            }

            // A due day rule can put two instalments in the same month: a later instalment then
            // goes to the next month.
            if (_dataUltimaParcela.HasValue && dataVencimento <= _dataUltimaParcela.Value)
                dataVencimento = DiaDoMes(dataVencimento.AddMonths(1), dataVencimento.Day);

            return AjustarFinalSemana(dataVencimento, formaPagamento);
        }

        private TipoCalculoDataVencimento ObterTipoCalculo(FormaPagamento formaPagamento, Convenios convenio, EntidadeCadastro cliente)
        {
            if (convenio?.NumeroDiaVencimento > 0)
                return TipoCalculoDataVencimento.CONVENIO;
            if (_opcoes.MelhorDiaVencimentoPersonalizado > 0 || _opcoes.DiaVencimentoContrato > 0)
                return TipoCalculoDataVencimento.VARIAVEL;
            if (cliente?.NumeroMelhorDiaVencimento > 0)
                return TipoCalculoDataVencimento.CLIENTE;
            if (_opcoes.ValidarPrimeiroDiaVencimentoFormaPagamento && formaPagamento?.NumeroDiaPadraoVencimento > 0)
                return TipoCalculoDataVencimento.FORMA_PAGAMENTO;
            return TipoCalculoDataVencimento.PADRAO;
        }

        /// <summary>
        /// Moves the date to the due day of its month; past the turnover day (the due day itself
        /// when none is set) it goes to the due day of the next month.
        /// </summary>
        private static DateTime AjustarDia(DateTime data, int diaVencimento, int diaVirada)
        {
            var virada = diaVirada > 0 ? diaVirada : diaVencimento;
            return DiaDoMes(data.Day > virada ? data.AddMonths(1) : data, diaVencimento);
        }

        private static DateTime DiaDoMes(DateTime data, int dia)
        {
            return new DateTime(data.Year, data.Month, Math.Min(dia, DateTime.DaysInMonth(data.Year, data.Month)));
        }

        private DateTime AjustarFinalSemana(DateTime data, FormaPagamento formaPagamento)
        {
            // The weekend rule may come from another payment method than the one of the dates.
            if (_opcoes.CodigoFormaPagamentoObterDataVencimentoFinalSemana > 0)
                formaPagamento = _repositorioBase.BuscarPorQueryGerador<FormaPagamento>(_opcoes.CodigoFormaPagamentoObterDataVencimentoFinalSemana);

            var metodo = (MetodoAlteracaoDataVencimentoFinalSemana)(formaPagamento?.MetodoTituloVencidoFimSemana ?? 0);

            if (data.DayOfWeek == DayOfWeek.Saturday)
                return metodo == MetodoAlteracaoDataVencimentoFinalSemana.ANTECIPAR_VENCIMENTO ? data.AddDays(-1) : metodo == MetodoAlteracaoDataVencimentoFinalSemana.POSTERGAR_VENCIMENTO ? data.AddDays(2) : data;
            if (data.DayOfWeek == DayOfWeek.Sunday)
                return metodo == MetodoAlteracaoDataVencimentoFinalSemana.ANTECIPAR_VENCIMENTO ? data.AddDays(-2) : metodo == MetodoAlteracaoDataVencimentoFinalSemana.POSTERGAR_VENCIMENTO ? data.AddDays(1) : data;
            return data;
        }
    }
}
