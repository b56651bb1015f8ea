namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Status of an entry (CD_STATUS of notes, orders, purchase orders, sales, CIOT). Stored as its
    /// number, so the values are the ones the queries use and Faturamento.Enumeradores.StatusLancamento
    /// gives (1 pending, 2 invoiced, 3 partial, 4 cancelled): the queries count 2 as valid
    /// (authorized, confirmed, invoiced). Several names stand for one state, as each module spells it.
    /// </summary>
    public enum EStatusLancamento
    {
        Nenhum = 0,
        Aberto = 1, EmAberto = 1, Digitado = 1, SOLICITADO = 1, Ativo = 1,
        Valido = 2, Confirmado = 2, AutorizadoGerouMovimentacao = 2, Faturado = 2, Faturada = 2, Processada = 2, Finalizado = 2,
        EmAndamento = 3, FaturadoEmPartes = 3,
        Cancelado = 4, Cancelada = 4,
        AutorizadoNaoGerouMovimentacao = 5, LancadoSemMovimentoFisico = 5,
        Aberta = 1, Pendente = 1,
        Emitida = 2, NotaAutorizada = 2,
        BaixaAutorizada = 5
    }
}
