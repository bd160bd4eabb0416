namespace Po
{
    public static class Exceptions
    {
    }
}
