namespace Mivorio.Empresarial.Design.Tecnologia.Enums
{
    /// <summary>
    /// Botao escolhido numa caixa de mensagem; fechada sem escolha fica em 0, que nao e nenhum
    /// botao. OK, PrimeiraAcao e Button1 sao o botao de confirmar (Sim); Cancelar, o de cancelar (Nao).
    /// </summary>
    public enum CaixaMensagemResposta
    {
        Sim = 1,
        Nao = 2,
        OK = Sim,
        PrimeiraAcao = Sim,
        Button1 = Sim,
        Cancelar = Nao
    }
}
