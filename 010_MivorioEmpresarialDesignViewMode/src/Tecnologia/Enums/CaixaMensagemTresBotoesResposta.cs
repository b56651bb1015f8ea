namespace Mivorio.Empresarial.Design.Tecnologia.Enums
{
    /// <summary>
    /// Botao escolhido na caixa de mensagem de tres botoes; Primario, Secundario e Terciario sao os
    /// botoes um, dois e tres.
    /// </summary>
    public enum CaixaMensagemTresBotoesResposta
    {
        BotaoUm = 1,
        BotaoDois = 2,
        BotaoTres = 3,
        Primario = BotaoUm,
        Secundario = BotaoDois,
        Terciario = BotaoTres
    }
}
