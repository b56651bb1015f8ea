namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal.Enum
{
    /// <summary>
    /// State of a note in the NFS-e service. 0 is no answer yet (nothing is written back); no file gives
    /// the service's numbers, so the members are numbered in order from 1.
    /// </summary>
    public enum StatusRetorno
    {
        Pendente = 1,
        ComprovanteEmitido = 2,
        Autorizado = 3,
        ProcessadoComErro = 4,
        AutorizadoSefaz = 5,
        Nfs_AutorizadaNaPrefeitura = 6,
        Nfs_ErroAoEmitirNaPrefeitura = 7,
        Nfs_Erro = 8,
        Nfs_ErroLogicoPrefeitura = 9
    }
}
