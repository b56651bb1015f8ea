/*
 * Checks a state registration number against the check-digit rule of its state. The public method
 * handles empty, "ISENTO" and malformed input, strips separators, requires eight or more
 * characters and dispatches on uf. Most states go through ValidarModulo11 with their own length,
 * highest weight, digit count and padding side, and the rest have dedicated routines. Each routine
 * recomputes the check digits from the leading positions and compares the rebuilt string with the
 * padded input, so any mismatch or excess length returns false.
 */
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Utilitarios.Extensions;

public static class InscricaoEstadualExtensions
{
    /// <summary>
    /// Null or empty input counts as valid, so a required field needs its own check. uf is trimmed
    /// without a null check, and unknown states return false.
    /// </summary>
    public static bool EhInscricaoEstadualValida(this string inscricao, string uf)
    {
        if (string.IsNullOrEmpty(inscricao))
            return true;

        // Trim applies only to this test; other values with surrounding spaces fail the character
        // check below.
        if (inscricao.Trim().Equals("ISENTO", StringComparison.OrdinalIgnoreCase))
            return true;

        // Only digits, uppercase 'P' and the separators . - / pass.
        if (!Regex.IsMatch(inscricao, @"^[0-9P.\-/]+$"))
            return false;

        inscricao = Regex.Replace(inscricao, @"[^0-9P]", "");

        // Routines pad short numbers with zeros up to their fixed size, so eight characters is the
        // floor.
        if (inscricao.Length < 8)
            return false;

        uf = uf.Trim().ToUpper();

        switch (uf)
        {
            case "AL": return ValidarAlagoas(inscricao);
            case "AP": return ValidarAmapa(inscricao);
            case "BA": return ValidarBahia(inscricao);
            case "MG": return ValidarMinasGerais(inscricao);
            case "RN": return ValidarRioGrandeDoNorte(inscricao);
            case "RO": return ValidarRondonia(inscricao);
            case "RR": return ValidarRoraima(inscricao);
            case "SP": return ValidarSaoPaulo(inscricao);
            case "TO": return ValidarTocantins(inscricao);

            case "AM" or "CE" or "ES" or "PB" or "PI" or "SC" or "SE":
                return ValidarModulo11(inscricao);
            // MT pads on the left, so shorter numbers gain leading zeros instead of trailing ones.
            case "MT":
                return ValidarModulo11(inscricao, 11, 9, 1, true);
            case "RS":
                return ValidarModulo11(inscricao, 10, 9);
            case "RJ":
                return ValidarModulo11(inscricao, 8, 7);
            case "PE":
                return ValidarModulo11(inscricao, 9, 9, 2);
            case "PR":
                return ValidarModulo11(inscricao, 10, 7, 2);
            case "DF":
                return ValidarModulo11(inscricao, 13, 9, 2);

            case "MA":
                {
                    if (!inscricao.StartsWith("12")) return false;
                    return ValidarModulo11(inscricao);
                }

            case "AC":
                {
                    if (!inscricao.StartsWith("01")) return false;
                    return ValidarModulo11(inscricao, 13, 9, 2);
                }

            case "MS":
                {
                    if (!inscricao.StartsWith("28") && !inscricao.StartsWith("50")) return false;
                    return ValidarModulo11(inscricao);
                }

            case "GO":
                {
                    // The first two characters must read 10, 11 or 20 to 29. A 'P' there makes
                    // TryParse fail, and a number starting "15" also returns false.
                    if (int.TryParse(inscricao.Substring(0, 2), out var codigoGo) &&
                        (codigoGo == 10 || codigoGo == 11 || (codigoGo > 19 && codigoGo < 30)))
                        return ValidarModulo11(inscricao);

                    return false;
                }

            case "PA":
                {
                    if (int.TryParse(inscricao.Substring(0, 2), out var codigoPa) &&
                        (codigoPa == 15 || (codigoPa > 74 && codigoPa < 80)))
                        return ValidarModulo11(inscricao);

                    return false;
                }

            // Any other uf text, including an empty one, is rejected.
            default:
                return false;
        }
    }

    /// <summary>
    /// Pads to tamanhoInscricao with '0' (on the right, or on the left when adicionaZeroAEsquerda
    /// is set) and keeps all but the last qtdDigitos characters as the base. It recomputes one
    /// digit, or two when qtdDigitos is 2, with the second computed over the base plus the first,
    /// then compares. PadRight never truncates, so input longer than the size cannot match.
    /// </summary>
    private static bool ValidarModulo11(string inscricaoEstadual, int tamanhoInscricao = 9, int pesoMaximo = 9, int qtdDigitos = 1, bool adicionaZeroAEsquerda = false)
    {
        string inscricaoPadLeftRight;

        if (adicionaZeroAEsquerda)
            inscricaoPadLeftRight = inscricaoEstadual.PadLeft(tamanhoInscricao, '0');
        else
            inscricaoPadLeftRight = inscricaoEstadual.PadRight(tamanhoInscricao, '0');

        string inscricaoBase = inscricaoPadLeftRight.Substring(0, tamanhoInscricao - qtdDigitos);
        int digito1 = UtilitarioMath.CalcularMod11(inscricaoBase, pesoMaximo);

        string digito2 = (qtdDigitos == 2) ? UtilitarioMath.CalcularMod11($"{inscricaoBase}{digito1}", pesoMaximo).ToString() : "";

        return $"{inscricaoBase}{digito1}{digito2}" == inscricaoPadLeftRight;
    }

    /// <summary>
    /// Nine positions with prefix 24: weights 9 down to 2, the sum times ten modulo 11, with 10
    /// mapped to 0.
    /// </summary>
    private static bool ValidarAlagoas(string origem)
    {
        string valor = origem.PadRight(9, '0');
        string semDigitoVerificador = valor.Substring(0, 8);

        if (!semDigitoVerificador.StartsWith("24"))
            return false;

        int somaProduto = 0;
        // Subtracting 48 turns an ASCII digit into its numeric value.
        for (int i = 0; i < 8; i++)
            somaProduto += (semDigitoVerificador[i] - 48) * (9 - i);

        // For example, a sum of 100 becomes 1000, and 1000 % 11 = 10 gives digit 0.
        somaProduto *= 10;

        int resto = somaProduto % 11;
        int digitoVerificador = (resto == 10) ? 0 : resto;

        return $"{semDigitoVerificador}{digitoVerificador}" == valor;
    }

    /// <summary>
    /// Nine positions with prefix 03. The numeric range of the base picks p, which is added to the
    /// weighted sum, and d, which replaces a result of 11; a result of 10 becomes 0.
    /// </summary>
    private static bool ValidarAmapa(string origem)
    {
        string valor = origem.PadRight(9, '0');
        string semDigitoVerificador = valor.Substring(0, 8);

        if (!semDigitoVerificador.StartsWith("03"))
            return false;

        if (!int.TryParse(semDigitoVerificador, out int inscricao))
            return false;

        int p = 0;
        int d = 0;
        // For example, base 03017500 parses to 3017500, inside the second range, so p = 9 and d =
        // 1; bases below 3000001 keep both at 0.
        if (inscricao >= 3000001 && inscricao <= 3017000)
        {
            p = 5;
            d = 0;
        }
        else if (inscricao >= 3017001 && inscricao <= 3019022)
        {
            p = 9;
            d = 1;
        }
        else if (inscricao >= 3019023)
        {
            p = 0;
            d = 0;
        }

        int soma = p;
        for (int i = 0; i < 8; i++)
            soma += (semDigitoVerificador[i] - 48) * (9 - i);

        int resto = 11 - soma % 11;
        if (resto == 10) resto = 0;
        else if (resto == 11) resto = d;

        return $"{semDigitoVerificador}{resto}" == valor;
    }

    /// <summary>
    /// Eight characters use a six-digit base, and longer input a seven-digit base padded to nine.
    /// The second check digit is computed first, then the first over the base plus the second, and
    /// they are appended first then second. A class digit of 0 to 5 or 8 selects modulo 10,
    /// otherwise modulo 11; it is the first character for eight-character input and the second for
    /// nine.
    /// </summary>
    private static bool ValidarBahia(string origem)
    {
        string inscricao = origem;

        int digito1, digito2, somaProduto, resto;
        string inscricaoSemDigito;

        if (inscricao.Length == 8)
        {
            inscricaoSemDigito = inscricao[..6];

            if ("0123458".Contains(inscricaoSemDigito[0]))
            {
                somaProduto = 0;
                for (int i = 0; i < 6; i++)
                    somaProduto += (inscricaoSemDigito[i] - 48) * (7 - i);

                resto = somaProduto % 10;
                // The digit is 10 minus the remainder, or 0 when the remainder is 0; a sum of 123
                // gives 7.
                digito2 = resto == 0 ? 0 : 10 - resto;

                string inscricaoTemp = $"{inscricaoSemDigito}{digito2}";
                somaProduto = 0;
                for (int i = 0; i < 7; i++)
                    somaProduto += (inscricaoTemp[i] - 48) * (8 - i);

                resto = somaProduto % 10;
                digito1 = resto == 0 ? 0 : 10 - resto;
            }
            else
            {
                digito2 = UtilitarioMath.CalcularMod11(inscricaoSemDigito, 9);
                digito1 = UtilitarioMath.CalcularMod11(inscricaoSemDigito + digito2, 9);
            }

            return $"{inscricaoSemDigito}{digito1}{digito2}" == origem;
        }
        else
        {
            string valor = inscricao.PadRight(9, '0');
            string semDigitoVerificador = valor[..7];

            int digito1Temp, digito2Temp;
            if ("0123458".Contains(semDigitoVerificador[1]))
            {
                int somaProdutoTemp = 0;
                for (int i = 0; i < 7; i++)
                    somaProdutoTemp += (semDigitoVerificador[i] - 48) * (8 - i);

                int restoTemp = somaProdutoTemp % 10;
                digito2Temp = restoTemp == 0 ? 0 : 10 - restoTemp;

                string inscricaoTemp = $"{semDigitoVerificador}{digito2Temp}";
                somaProdutoTemp = 0;
                for (int i = 0; i < 8; i++)
                    somaProdutoTemp += (inscricaoTemp[i] - 48) * (9 - i);

                int restoFinalTemp = somaProdutoTemp % 10;
                digito1Temp = restoFinalTemp == 0 ? 0 : 10 - restoFinalTemp;
            }
            else
            {
                digito2Temp = UtilitarioMath.CalcularMod11(semDigitoVerificador, 9);
                digito1Temp = UtilitarioMath.CalcularMod11(semDigitoVerificador + digito2Temp, 9);
            }

            return $"{semDigitoVerificador}{digito1Temp}{digito2Temp}" == valor;
        }
    }

    /// <summary>
    /// Thirteen positions. The first digit sums products with alternating weights 1 and 2 over the
    /// base, with a '0' inserted after its third digit. The second digit is modulo 11 with weights
    /// up to 11 over the base plus the first digit.
    /// </summary>
    private static bool ValidarMinasGerais(string origem)
    {
        string valor = origem.PadRight(13, '0');
        string semDigitoVerificador = valor.Substring(0, 11);

        string inscricaoTemporaria = semDigitoVerificador.Substring(0, 3) + "0" + semDigitoVerificador.Substring(3, 8);

        int somaProduto = 0;
        int pesoAtual = 1;

        for (int i = 0; i < 12; i++)
        {
            int digitoProduto = (inscricaoTemporaria[i] - 48) * pesoAtual;
            // Two-digit products count as the sum of their digits; 8×2 = 16 adds 7.
            if (digitoProduto > 9)
            {
                string novoDigitoProduto = digitoProduto.ToString();
                digitoProduto = (novoDigitoProduto[0] - 48) + (novoDigitoProduto[1] - 48);
            }

            somaProduto += digitoProduto;

            pesoAtual = (pesoAtual == 1) ? 2 : 1;
        }

        int resto = somaProduto % 10;
        int primeiroDigitoVerificador = (resto == 0) ? 0 : 10 - resto;

        int segundoDigitoVerificador = UtilitarioMath.CalcularMod11($"{semDigitoVerificador}{primeiroDigitoVerificador}", 11);

        return $"{semDigitoVerificador}{primeiroDigitoVerificador}{segundoDigitoVerificador}" == valor;
    }

    /// <summary>
    /// No padding here: the number needs prefix 20 and nine or ten characters. Weights start at the
    /// length and drop by one, so ten characters use 10 down to 2, and the digit is (10·sum) mod 11
    /// with 10 as 0.
    /// </summary>
    private static bool ValidarRioGrandeDoNorte(string origem)
    {
        if (!origem.StartsWith("20"))
            return false;

        if (origem.Length != 9 && origem.Length != 10)
            return false;

        string semDigitoVerificador = origem.Substring(0, origem.Length - 1);

        int peso = origem.Length;
        int soma = 0;
        for (int i = 0; i < semDigitoVerificador.Length; i++)
        {
            soma += (semDigitoVerificador[i] - 48) * peso;
            peso--;
        }

        int resto = (soma * 10) % 11;
        int digV = (resto == 10) ? 0 : resto;

        return $"{semDigitoVerificador}{digV}" == origem;
    }

    /// <summary>
    /// A nine-character number keeps its five digits after the three-digit prefix, zero-padded on
    /// the left to thirteen, plus its check digit; other input is padded on the right to fourteen.
    /// Weights 2 to 9 repeat from the right, and results of 10 or 11 drop by 10.
    /// </summary>
    private static bool ValidarRondonia(string origem)
    {
        string valor = origem;
        if (valor.Length == 9)
        {
            string sub = valor.Substring(3, 5);
            string dv = valor.Substring(8, 1);

            // For example, "101625213" keeps "62521" and check digit "3".
            valor = sub.PadLeft(13, '0') + dv;
        }

        string valorPadLeft = valor.PadRight(14, '0');
        string semDigitoVerificador = valorPadLeft.Substring(0, 13);

        int soma = 0, peso = 2;
        for (int i = 12; i >= 0; i--)
        {
            soma += (semDigitoVerificador[i] - 48) * peso;
            peso++;
            if (peso > 9)
                peso = 2;
        }

        int verificador1 = 11 - (soma % 11);
        if (verificador1 > 9) verificador1 -= 10;

        return $"{semDigitoVerificador}{verificador1}" == valorPadLeft;
    }

    /// <summary>
    /// Nine positions with prefix 24: weights 1 to 8 from left to right, and the digit is the sum
    /// modulo 9.
    /// </summary>
    private static bool ValidarRoraima(string origem)
    {
        string valor = origem.PadRight(9, '0');
        string semDigitoVerificador = valor.Substring(0, 8);

        if (!semDigitoVerificador.StartsWith("24"))
            return false;

        int soma = 0;
        for (int i = 0; i < 8; i++)
            soma += (semDigitoVerificador[i] - 48) * (i + 1);

        int digitoVerificador = soma % 9;

        return $"{semDigitoVerificador}{digitoVerificador}" == valor;
    }

    /// <summary>
    /// Numbers starting with 'P' pad to thirteen and check only the character at index 9, computed
    /// over the eight digits after 'P'. Others pad to twelve: a digit at index 8 from the first
    /// eight digits, then a final digit over the first eleven characters.
    /// </summary>
    private static bool ValidarSaoPaulo(string origem)
    {
        if (origem.StartsWith("P"))
        {
            string inscricao = origem.PadRight(13, '0');
            string semDigitoVerificador = inscricao.Substring(1, 8);

            int soma = 0;
            int peso = 1;
            // Weights run 1, 3, 4, 5, 6, 7, 8, 10, skipping 2 and 9.
            for (int i = 0; i < 8; i++)
            {
                soma += ((semDigitoVerificador[i] - 48) * peso);
                peso++;
                if (peso == 2) // Vai pular o 2
                    peso = 3;
                if (peso == 9) // Vai pular o 9
                    peso = 10;
            }

            // A remainder of 10 becomes 0 through the second modulo.
            int digito1 = ((soma % 11) % 10);
            return $"{inscricao[..9]}{digito1}{inscricao[10..13]}" == inscricao;
        }
        else
        {
            string inscricao = origem.PadRight(12, '0');

            int somaD1 = 0;
            int pesoD1 = 1;
            for (int i = 0; i < 8; i++)
            {
                somaD1 += ((inscricao[i] - 48) * pesoD1);
                pesoD1++;
                if (pesoD1 == 2) // Vai pular o 2
                    pesoD1 = 3;
                if (pesoD1 == 9) // Vai pular o 9
                    pesoD1 = 10;
            }

            int digito1 = ((somaD1 % 11) % 10);
            string inscricaoTemp = $"{inscricao[..8]}{digito1}{inscricao[9..11]}";

            int somaD2 = 0;
            int pesoD2 = 2;
            // Weights run 2 to 10 from the right and wrap back to 2 after 10 across the eleven
            // characters.
            for (int i = 10; i >= 0; i--)
            {
                somaD2 += ((inscricaoTemp[i] - 48) * pesoD2);
                pesoD2++;
                if (pesoD2 > 10) // Não vai pular o 2
                    pesoD2 = 2;
            }

            int digito2 = ((somaD2 % 11) % 10);
            return $"{inscricaoTemp}{digito2}" == inscricao;
        }
    }

    /// <summary>
    /// Nine characters need prefix 29 and a modulo-11 digit over the first eight. Eleven characters
    /// need prefix 29 and 01, 02, 03 or 99 in the next two positions, which are left out of the
    /// digit. Any other length fails.
    /// </summary>
    private static bool ValidarTocantins(string inscricaoEstadual)
    {
        if (inscricaoEstadual.Length == 9)
        {
            if (!inscricaoEstadual.StartsWith("29"))
                return false;

            int digitoVerificador1 = UtilitarioMath.CalcularMod11(inscricaoEstadual[0..8], 9);
            if (!int.TryParse(inscricaoEstadual[8..9], out int digitoVerificador2))
                return false;

            return digitoVerificador1 == digitoVerificador2;
        }
        else if (inscricaoEstadual.Length == 11)
        {
            if (!inscricaoEstadual.StartsWith("29"))
                return false;

            string posicoesEspecial = "01,02,03,99";
            if (!posicoesEspecial.Split(',').Contains(inscricaoEstadual.Substring(2, 2)))
                return false;

            // For example, "29010227836" checks "29" plus "022783" against its last digit.
            int digito1 = UtilitarioMath.CalcularMod11(inscricaoEstadual[..2] + inscricaoEstadual[4..10], 9);
            if (!int.TryParse(inscricaoEstadual.Substring(10, 1), out int digito2))
                return false;

            return digito1 == digito2;
        }

        return false;
    }
}
