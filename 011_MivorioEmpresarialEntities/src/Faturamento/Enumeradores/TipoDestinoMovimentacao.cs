namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum TipoDestinoMovimentacao
    {
        //0 = Operação tanto interno como externo;
        Todos = 0,

        //1 = Operação interna;
        Estadual = 1,

        //2 = Operação Interestadual;
        Interestadual = 2,

        //3 = Operação nacional;
        Nacional = 3,

        //4 = Operação internacional.
        Internacional = 4,
        Estado = Estadual,
        OutroEstado = Interestadual,
        Exterior = Internacional
    }
}
